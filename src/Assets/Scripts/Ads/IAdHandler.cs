/*
 * Empty base type for ad handlers, adding nothing to BaseMonoBehaviour.
 */
using UnityEngine;

namespace Assets.Scripts.Ads
{
    public class IAdHandler : BaseMonoBehaviour
    {
    }
}
