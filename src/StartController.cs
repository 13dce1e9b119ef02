/*
 * Awake does all setup once when the start screen loads: it calls Init, then signs in by build
 * type, then creates the ad controller only if one is not already in the scene, and finally
 * requests ads on a first run. Update polls for quit each frame.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using AssemblyCSharp;
using Assets.Scripts.Ads;
using Assets.Scripts;
using GooglePlayGames;

public class StartController : BaseMonoBehaviour
{
    
    private void Awake()
    {
		Init ();
        // Any other build type activates neither platform and leaves Social.Active as it was.
        if (GlobalData.AndroidBuildType == GlobalData.AndroidBuildTypes.GOOGLE_PLAY)
        {
			PlayGamesPlatform.Activate();
        } 
		else if (GlobalData.AndroidBuildType == GlobalData.AndroidBuildTypes.AMAZON)
		{
			Social.Active = GameCircleSocial.Instance;
			GameCircleSocial.Instance.Authenticate (Social.localUser, succ => Debug.Log ("GameCircle auth: " + succ));
		}

        // The lookup is by object name, so a controller is created only when no object with that
        // exact name is found.
        if(!GameObject.Find("LeadboltController"))
        {
            var leadboltPrefab = GlobalData.ResourceCache["Prefabs/LeadboltController"] as GameObject;
            var leadboltController = Instantiate(leadboltPrefab, transform.position, transform.rotation) as GameObject;
            AdUtils.leadboltAdController = leadboltController.GetComponent<LeadboltAdController>();
            AdUtils.leadboltAdController.initAdWithSectionId(
                Constants.LEADBOLT_ANDROID_BANNER_AD_UNIT_ID,
                LeadboltAdController.TYPE_DISPLAY
            );
        }
		
		// Requesting then hiding at once loads a banner without leaving it on screen.
		if(!GlobalData.HasPlayedOnce)
		{
	        AdUtils.RequestAd();
			AdUtils.HideAdsIfShowing();
        }
    }
	
    private void Update ()
	{
        // Unity reports the Android back key as Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
	}

    void OnApplicationQuit()
    {
        // Flushes PlayerPrefs changes made during play to storage.
        PlayerPrefs.Save();
    }

}
