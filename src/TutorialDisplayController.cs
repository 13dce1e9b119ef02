/*
 * Destroys this object on load when the tutorial is disabled.
 */
using UnityEngine;

public class TutorialDisplayController : MonoBehaviour {	
    void Awake()
    {
        if (AssemblyCSharp.GlobalData.TutorialDisabled)
        {
            Destroy(this.gameObject);
        }
    }
}
