/*
 * On press, Url opens through Application.OpenURL; subclasses set Url in Awake.
 */
using UnityEngine;

public class URLButtonController : MonoBehaviour
{
    protected string Url;

	void OnMouseDown()
    {
        Application.OpenURL(this.Url);
    }
}
