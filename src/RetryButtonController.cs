/*
 * Pressing it reloads the Climb scene through ChangeLevel.
 */
using AssemblyCSharp;
using UnityEngine;

public class RetryButtonController : BaseMonoBehaviour
{
    void OnMouseDown()
    {
        this.ChangeLevel("Climb");
    }
}
