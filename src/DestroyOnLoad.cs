/*
 * Unless destroyOnLoad is set, the object is kept alive across scene loads.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour
{
    public bool destroyOnLoad;

	// Use this for initialization
	void Awake ()
    {
        if (!this.destroyOnLoad)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }	
}
