/*
 * This URL button gets its address at Awake from Constants.ANDROID_PLAY_STORE_URL.
 */
using Assets.Scripts;
using Assets.Scripts.Models;
using UnityEngine;

public class RateButtonController : URLButtonController
{
    void Awake()
    {
        this.Url = Constants.ANDROID_PLAY_STORE_URL;
    }
}
