/*
 * Pressing it loads the AdInitialize scene through ChangeLevel.
 */
using AssemblyCSharp;
using UnityEngine;

public class PlayButtonController : BaseMonoBehaviour
{	
	void OnMouseDown()
    {
        this.ChangeLevel("AdInitialize");
    }
}
