using System.Collections;
using UnityEngine;

public class Accelerometer : MonoBehaviour
{
    public Texture2D Fade;
    public float FrontSpeed = 0.3f;
    public float LeftMin;
    public float MaxFrontSpeed = 2f;
    public float RightMin;
    public float speed = 20.0f;

// Update is called once per frame
    private void Update()
    {
        // FrontSpeed gains 0.01 per second while below MaxFrontSpeed and holds once it reaches it.
        if (FrontSpeed < MaxFrontSpeed)
        {
            FrontSpeed += 0.01f*Time.deltaTime;
        }
        Vector3 dir = Vector3.zero;

// Only in the Unity editor on OS X
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            dir.x = Input.GetAxis("Horizontal");
            dir.y = FrontSpeed;
        }
        else
        {
// Input.acceleration smooths and returns a 3d.
            dir.x = -Input.acceleration.y;
            dir.y = FrontSpeed;
        }

// Normalize if magnitude greater than 1
        if (dir.sqrMagnitude > 1f)
        {
            dir.Normalize();
        }

// Move over time
        dir *= Time.deltaTime;

        transform.Translate(dir*speed);
        // Only x is clamped, between LeftMin and RightMin.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, LeftMin, RightMin), transform.position.y,
                                         transform.position.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
        // Reaching End restarts at once. Touching anything not tagged Energia restarts after the
        // fade.
        if (other.name == "End")
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
        else if (other.tag != "Energia")
        {
            StartCoroutine("Die");
        }
    }

    private IEnumerator Die()
    {
        iTween.CameraFadeAdd(Fade, 200);
        // The two-second fade matches the two-second wait before the reload.
        iTween.CameraFadeTo(1, 2);

        yield return new WaitForSeconds(2);

        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Energy()
    {
        // Each pickup adds 0.5 to forward speed.
        FrontSpeed += 0.5f;
    }
}
