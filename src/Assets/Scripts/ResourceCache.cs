/*
 * Loads assets from Resources and keeps them keyed by the exact path they were loaded with. Paths
 * that load nothing are skipped. The typed getters cast the stored object, so asking for the wrong
 * type throws InvalidCastException.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts
{
    public class ResourceCache : GenericDictionary<string, UnityEngine.Object>
    {
        public void Cache(params string[] resourcePaths)
        {
            foreach (string resourcePath in resourcePaths)
            {
                var resource = Resources.Load(resourcePath);
                if (resource != null)
                {
                    Add(resourcePath, resource);
                }
            }
        }

        public void CacheSprites(params string[] resourcePaths)
        {
            foreach (string resourcePath in resourcePaths)
            {
                // Typed load, so an image path stores its Sprite and GetSprite's cast succeeds.
                var sprite = Resources.Load<Sprite>(resourcePath);
                if (sprite != null)
                {
                    Add(resourcePath, sprite);
                }
            }
        }

        public Font GetFont(string resourcePath)
        {
            return (Font)this[resourcePath];
        }

        public AudioClip GetAudioClip(string resourcePath)
        {
            return (AudioClip)this[resourcePath];
        }

        public Sprite GetSprite(string resourcePath)
        {
            return (Sprite)this[resourcePath];
        }
    }
}
