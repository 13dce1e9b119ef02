/*
 * A one-time splash sequence: after 1.5 s the object scales to 1.2 with an elastic ease over 1 s,
 * then back to its starting scale over 0.6 s, and 2.3 s later the Start scene loads. iTween
 * oncomplete messages sent to this object chain the steps, so Restore and EndAnimation are called
 * by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreenController : MonoBehaviour
{
    private Vector3 expandScale = new Vector3(1.2f, 1.2f);

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(Pulsate(this.gameObject));
	}

    private IEnumerator Pulsate(GameObject gObject)
    {
        yield return new WaitForSeconds(1.5f);

        // The starting scale is captured after the wait and packed with the object into a
        // Hashtable, because oncompleteparams passes a single object to Restore.
        Vector3 originalScale = new Vector3(gObject.transform.localScale.x, gObject.transform.localScale.y, gObject.transform.localScale.z);
        Hashtable parameters = new Hashtable();
        parameters.Add("gameObject", gObject);
        parameters.Add("originalScale", originalScale);

        iTween.ScaleTo(gObject, iTween.Hash("scale", expandScale, "oncomplete", "Restore", 
            "oncompleteparams", parameters, "onCompleteTarget", gameObject, 
            "easeType", iTween.EaseType.easeInElastic, "time", 1));
    }

    private void Restore(Hashtable parameters)
    {
        GameObject gObject = parameters["gameObject"] as GameObject;
        Vector3 originalScale = (Vector3) parameters["originalScale"];

        iTween.ScaleTo(gObject, iTween.Hash("scale", originalScale, "oncomplete", "EndAnimation", 
            "onCompleteTarget", gameObject, "easeType", iTween.EaseType.linear, "time", 0.6));
    }

    private void EndAnimation()
    {
        StartCoroutine(LoadMenu());
    }

    private IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(2.3f);
        Application.LoadLevel("Start");
    }
}
