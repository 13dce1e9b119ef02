/*
 * As soon as this scene starts, it loads the Climb scene.
 */
using UnityEngine;

public class AdInitializerController : MonoBehaviour {
	void Start ()
    {          
        Application.LoadLevel("Climb");
	}
}
