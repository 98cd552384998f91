/*
 * Pushes its Rigidbody up and to the right with (300, 200, 0) when Fire is called, then destroys
 * the object 10 seconds later through the coroutine started by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapliRace : MonoBehaviour
{
    public void Fire()
    {
        rigidbody.AddForce(new Vector3(300, 200, 0));
        StartCoroutine("Destroy");
    }

    System.Collections.IEnumerator Destroy()
    {
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Suelo")
        {
        }
    }
}
