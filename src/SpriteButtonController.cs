/*
 * Gives press feedback: a click on the shared button audio source unless muted, then a quick
 * 0.05-unit dip down and back up.
 */
using AssemblyCSharp;
using UnityEngine;

public class SpriteButtonController : MonoBehaviour
{
    private AudioClip buttonPressSound;

    void Awake()
    {
        this.buttonPressSound = GlobalData.ResourceCache.GetAudioClip("Sounds/ButtonPress");
    }

    void OnMouseDown()
    {
        if (!GlobalData.Mute)
        {
            GlobalData.ButtonAudioSource.AudioSource.PlayOneShot(this.buttonPressSound, 0.5f);
        }
        this.BobDown("BobUp");
    }

    private void BobDown(string actionMethod = "")
    {
        // The button moves down 0.05 over 0.03 s, then the named method is sent by message to this
        // object; BobUp reverses the move.
        iTween.MoveBy(gameObject, iTween.Hash("y", -0.05f, "oncomplete", actionMethod, "easeType", iTween.EaseType.linear, "time", 0.03));
    }

    private void BobUp()
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", 0.05f, "easeType", iTween.EaseType.linear, "time", 0.03));
    }
}
