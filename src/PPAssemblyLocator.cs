/*
 * An empty MonoBehaviour that adds no behaviour when attached.
 */
using UnityEngine;

public class PPAssemblyLocator : MonoBehaviour
{
}
