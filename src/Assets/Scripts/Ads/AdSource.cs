/*
 * Two choices, LEADBOLT and ADMOB, for where ads come from.
 */
namespace Assets.Scripts.Ads
{
    public enum AdSource
    {
        LEADBOLT,
        ADMOB
    }
}
