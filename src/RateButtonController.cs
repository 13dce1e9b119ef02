using Assets.Scripts;
using Assets.Scripts.Models;
using UnityEngine;

public class RateButtonController : URLButtonController
{
    void Awake()
    {
        string url = Constants.ANDROID_PLAY_STORE_URL;
        this.Url = url;
    }
}
