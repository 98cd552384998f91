/*
 * At start, destroys its own object on the listed older iPhone, iPad and iPod touch generations.
 */
using UnityEngine;

public class DestroyOnLowPower : MonoBehaviour {

	// Use this for initialization
	void Start () {

        
        // Only these exact generation values trigger removal. Any generation not named here keeps
        // the object in the scene.
        if (iPhoneSettings.generation == iPhoneGeneration.iPhone ||
            iPhoneSettings.generation == iPhoneGeneration.iPhone3G ||
            iPhoneSettings.generation == iPhoneGeneration.iPhone3GS ||
            iPhoneSettings.generation == iPhoneGeneration.iPhone4 ||
            iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen ||
            iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen)
        {
            Destroy(gameObject);
        }
      
      
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
