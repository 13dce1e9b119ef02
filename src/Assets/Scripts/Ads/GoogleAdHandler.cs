/*
 * Keeps one AdMob banner. RequestBanner creates it at the bottom of the screen for the Android
 * unit id and starts loading it. Show, Hide and Destroy act only once a banner exists, and Destroy
 * clears it, so those calls then do nothing until the next request.
 */
using GoogleMobileAds.Api;

namespace Assets.Scripts.Ads
{
    public class GoogleAdHandler
    {
        private BannerView bannerView;

        public void RequestBanner()
        {
            bannerView = new BannerView(Constants.ADMOB_ANDROID_BANNER_AD_UNIT_ID, AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest.Builder().Build());
        }

        public void ShowBanner()
        {
            if (bannerView != null)
            {
                bannerView.Show();
            }
        }

        public void HideBanner()
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }

        public void DestroyBanner()
        {
            if (bannerView != null)
            {
                bannerView.Destroy();
                bannerView = null;
            }
        }
    }
}
