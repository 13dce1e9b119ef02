/*
 * Wraps a native Android ad object, reached through JNI calls, and keeps a single copy of itself
 * alive across scene loads. initAdWithSectionId (or loadStartAd / loadReEngagement) creates the
 * Java wrapper lazily, and every other call is a no-op until then. The native side reports back
 * through onAdCached, onAdLoaded and onAdFailed, which consult AdUtils.ShouldShowAd to decide
 * between showing and hiding. The AdCached flag decides whether showAd loads the cached ad or only
 * unhides elements. On failure it swaps in an AdMob banner that is stored in AdUtils.
 */
using AssemblyCSharp;
using Assets.Scripts.Ads;
using GooglePlayGames;
using UnityEngine;
namespace Assets.Scripts.Ads
{
    public class LeadboltAdController : BaseMonoBehaviour
    {
        public AndroidJavaObject lbController = null;
        public bool AdCached { get; set; }
        /// <summary>
        /// Forwards to the static AdUtils field, so the fallback banner created in onAdFailed is
        /// the one AdUtils later shows, hides and destroys.
        /// </summary>
        private GoogleAdHandler admobController
        {
            get { return AdUtils.admobController; }
            set { AdUtils.admobController = value; }
        }
        // Use this for initialization
        void Awake()
        {
            // Fixed name, so anything that finds or messages this object by name reaches it.
            gameObject.name = "LeadboltController";
            DontDestroyOnLoad(this);

            // Runs in the newcomer's Awake, so when a reloaded scene brings a second copy, that
            // copy destroys itself and the surviving one keeps its Java object.
            if (FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(this.gameObject);
            }
        }
        /// <summary>
        /// Builds the Java wrapper once, around the current Unity activity; the null checks
        /// elsewhere depend on this having run.
        /// </summary>
        void initializeLeadboltController()
        {
            if (lbController == null)
            {
                AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
                lbController = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", currentActivity);
            }
        }

        /// <summary>
        /// Left uninitialised, so it is 0 and differs from TYPE_AUDIO (1).
        /// </summary>
        public static readonly int TYPE_DISPLAY;
        public static readonly int TYPE_AUDIO = 1;

        public void initAdWithSectionId(string sectId, int adType)
        {
            initializeLeadboltController();
            if (adType == TYPE_AUDIO)
                lbController.Call("initLBAudio", sectId);
            else
            {
                lbController.Call("initLB", sectId);
                // Display ads are hidden straight after init, so nothing appears until showAd or a
                // callback decides to show it.
                hideAd();
            }
        }
        public void loadAd()
        {
            if (lbController != null)
                lbController.Call("loadAd");
        }

        public void setAdditionalDockingMargin(int margin)
        {
            if (lbController != null)
                lbController.Call("setAdditionalDockingMargin", margin);
        }

        public void loadAudioAd()
        {
            if (lbController != null)
                lbController.Call("loadAudioAd");
        }

        public void loadAudioTrack(int interval)
        {
            if (lbController != null)
                lbController.Call("loadAudioTrack", interval);
        }

        public void loadStartAd(string sectId, string audioId, string reEngageId)
        {
            initializeLeadboltController();
            if (lbController != null)
                lbController.Call("loadStartAd", sectId, audioId, reEngageId);
        }
        public void destroyAd()
        {
            if (lbController != null)
                lbController.Call("destroyAd");
        }

        public void loadReEngagement(string sectId)
        {
            initializeLeadboltController();
            if (lbController != null)
                lbController.Call("loadReEngagement", sectId);
        }
        public void loadAdToCache()
        {
            if (lbController != null)
            {
                AdCached = false;
                lbController.Call("loadAdToCache");
            }
        }

        public void loadAudioAdToCache()
        {
            if (lbController != null)
                lbController.Call("loadAudioAdToCache");
        }

        public void hideAd()
        {
            if (lbController != null)
                lbController.Call("hideElements");
        }

        /// <summary>
        /// With a cached ad pending, it asks native to load (display) it; otherwise it just unhides
        /// the existing elements.
        /// </summary>
        public void showAd()
        {
            if (lbController != null)
            {
                if (AdCached)
                {
                    loadAd();
                }
                else
                {
                    lbController.Call("showElements");
                }
            }
        }

        void onAdLoaded()
        {
            // Clearing the flag makes later showAd calls unhide rather than reload.
            AdCached = false;
            Debug.Log("leadbolt ad loaded.");
            if (!AdUtils.ShouldShowAd())
            {
                hideAd();
            }
            else
            {
                showAd();
            }
        }

        void onAdClosed()
        {

        }

        /// <summary>
        /// Tears down every banner, including Leadbolt's, before requesting an AdMob banner in its
        /// place.
        /// </summary>
        public void onAdFailed()
        {
            AdCached = false;
            Debug.Log("leadbolt ad failed. let's try admob");
            AdUtils.DestroyAllAds();
            admobController = new GoogleAdHandler();
            admobController.RequestBanner();
        }

        public void onAdCached()
        {
            // Set before loadAd so that a later showAd knows an ad is waiting.
            AdCached = true;
            Debug.Log("leadbolt ad cached.");
            if (AdUtils.ShouldShowAd())
            {
                loadAd();
            }
        }
    }
}
