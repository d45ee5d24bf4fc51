// Stand-in for the EasyMobile ad plug-in, not the plug-in: it shows no ad and counts the interstitials asked for.
namespace EasyMobile
{
    public enum AdPlacement
    {
        Default
    }

    /// <summary>
    /// Ads: counts each interstitial asked for in interstitialsAsked.
    /// </summary>
    public static class Advertising
    {
        public static int interstitialsAsked;

        public static void ShowInterstitialAd(AdPlacement placement)
        {
            interstitialsAsked++;
        }
    }
}
