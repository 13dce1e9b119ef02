/*
 * Looks up scene objects by name and stores them wrapped, keyed by that name. Names that
 * GameObject.Find can't resolve are skipped. Instance builds a new, empty cache on every read, so
 * callers don't share one.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts
{
    public class GameObjectCache : GenericDictionary<string, GameObjectWrapper>
    {
        public static GameObjectCache Instance
        {
            get
            {
                return new GameObjectCache();
            }
        }

        public void Cache(params string[] objectNames)
        {
            foreach (string objectName in objectNames)
            {
                var obj = GameObject.Find(objectName);
                if (obj != null)
                {
                    Add(objectName, new GameObjectWrapper(obj));
                }
            }
        }
    }
}
