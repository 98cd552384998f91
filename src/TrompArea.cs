/*
 * Passes Clippox-tagged colliders entering or leaving this trigger to the linked TrompetopeloAI.
 */
using UnityEngine;

public class TrompArea : MonoBehaviour
{
public TrompetopeloAI AI;

private void OnTriggerEnter(Collider EnterObj)
{
    if (EnterObj.tag == "Clippox")
    {
        AI.TriggerEnter();
    }
}

private void OnTriggerExit(Collider EnterObj)
{
    if (EnterObj.tag == "Clippox")
    {
        AI.TriggerExit();
    }
}
}
