using UnityEngine;

/// <summary>
/// Holds no behaviour. Accelerometer itself reacts to a collider named End.
/// </summary>
public class AccelerometerEnd : MonoBehaviour
{
// Use this for initialization
    private void Start()
    {
    }

// Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
    }
}
