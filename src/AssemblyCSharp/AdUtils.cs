/*
 * Static hub holding the current Leadbolt and AdMob controllers, through which scenes request,
 * show, hide and destroy banners. RequestAd destroys any existing banners, starts caching a fresh
 * Leadbolt ad and hides everything. A banner therefore appears only later, when a Leadbolt
 * callback checks ShouldShowAd. Null controllers are skipped everywhere.
 */
using Assets.Scripts;
using Assets.Scripts.Ads;
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public static class AdUtils
    {
        public static LeadboltAdController leadboltAdController;
        public static GoogleAdHandler admobController;
        public static AdSource currentAdSource;
        public static void RequestAd()
        {
            DestroyAllAds();
            if (leadboltAdController != null)
            {
                leadboltAdController.loadAdToCache();
            }
            HideAdsIfShowing();
        }
        public static void HideAdsIfShowing()
        {
            if (leadboltAdController != null)
            {
                leadboltAdController.hideAd();
            }
            if (admobController != null)
            {
                admobController.HideBanner();
            }
        }
        public static void ShowAds()
        {
            if (leadboltAdController != null)
            {
                leadboltAdController.showAd();
            }
            if (admobController != null)
            {
                admobController.ShowBanner();
            }
        }
        public static void DestroyAllAds()
		{
			if (leadboltAdController != null) {
				leadboltAdController.destroyAd ();
			}
			if (admobController != null) {
				admobController.DestroyBanner ();
			}
		}

        /// <summary>
        /// Returns false in the game scene, and in the start scene until a game has been played.
        /// For example, "Start" with HasPlayedOnce false gives false, and "GameOver" gives true. An
        /// empty or null scene name also gives true.
        /// </summary>
        public static bool ShouldShowAd()
        {
            string sceneName = GlobalData.CurrentSceneName;
            if(!string.IsNullOrEmpty(sceneName) && 
                (sceneName.Equals(Constants.GAME_SCENE_NAME) || (!GlobalData.HasPlayedOnce && sceneName.Equals(Constants.START_SCENE_NAME))))
            {
                return false;
            }
            return true;
        }
    }
}
