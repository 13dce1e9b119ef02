/*
 * Wraps one GameObject so callers reach its components, named children and position through one
 * object. Each component getter looks up its component on first use and keeps the result; when a
 * component is absent, the lookup repeats on every access because the cached null fails the check.
 * FindChild builds and caches one wrapper per child name, and AttributeMap holds loose per-object
 * values, starting with enabled set to true. OriginalPosition records where the object stood when
 * it was wrapped.
 */
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class GameObjectWrapper
    {
        public GameObject GameObject;
        public GenericDictionary<string, GameObjectWrapper> ChildMap;
        public GenericDictionary<string, object> AttributeMap;
        public Vector3 OriginalPosition;

        public GameObjectWrapper(GameObject gameObject)
        {
            GameObject = gameObject;
            ChildMap = new GenericDictionary<string, GameObjectWrapper>();
            AttributeMap = new GenericDictionary<string, object> { {"enabled", true} };
            // This reads through the Transform getter, so the Transform is cached from
            // construction on.
            OriginalPosition = Transform.position;
        }

        public string Name
        {
            get { return GameObject.name; }
        }

        public GameObjectWrapper FindChild(string name)
        {
            // The GenericDictionary indexer yields null for an unknown name instead of throwing,
            // which sends the lookup on to the transform.
            var wrapper = ChildMap[name];
            if (wrapper == null)
            {
                var child = Transform.FindChild(name);
                // Only found children are cached; a missing name returns null and is searched
                // again on the next call.
                if (child != null)
                {
                    wrapper = new GameObjectWrapper(child.gameObject);
                    ChildMap.Add(name, wrapper);
                }
            }

            return wrapper;
        }

        private Transform transform;

        public Transform Transform
        {
            get
            {
                if (transform == null)
                {
                    transform = GameObject.GetComponent<Transform>();
                }
                return transform;
            }
        }

        private SpriteRenderer spriteRenderer;

        public SpriteRenderer SpriteRenderer
        {
            get
            {
                if (spriteRenderer == null)
                {
                    spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                }
                return spriteRenderer;
            }
        }

        private CircleCollider2D circleCollider2d;

        public CircleCollider2D CircleCollider2D
        {
            get
            {
                if (circleCollider2d == null)
                {
                    circleCollider2d = GameObject.GetComponent<CircleCollider2D>();
                }
                return circleCollider2d;
            }
        }
        
        private BoxCollider2D boxCollider2D;

        public BoxCollider2D BoxCollider2D
        {
            get
            {
                if (boxCollider2D == null)
                {
                    boxCollider2D = GameObject.GetComponent<BoxCollider2D>();
                }
                return boxCollider2D;
            }
        }

        private Rigidbody2D rigidbody2d;

        public Rigidbody2D Rigidbody2D
        {
            get
            {
                if (rigidbody2d == null)
                {
                    rigidbody2d = GameObject.GetComponent<Rigidbody2D>();
                }
                return rigidbody2d;
            }
        }

        private Animator animator;

        public Animator Animator
        {
            get
            {
                if (animator == null)
                {
                    animator = GameObject.GetComponent<Animator>();
                }
                return animator;
            }
        }

        private AudioSource audioSource;

        public AudioSource AudioSource
        {
            get
            {
                if (audioSource == null)
                {
                    audioSource = GameObject.audio;
                }
                return audioSource;
            }
        }

        /// <summary>
        /// Each access builds a new snapshot of the current state.
        /// </summary>
        public GameObjectTransitionInfo TransitionInfo
        {
            get { return new GameObjectTransitionInfo(this); }
        }

        /// <summary>
        /// With both offsets zero nothing is written; otherwise z is reset to 0, so (1, 2, 5) with
        /// x = 3 becomes (4, 2, 0).
        /// </summary>
        public void AddPositionXY(float x = 0, float y = 0)
        {
            if (x != 0 || y != 0)
            {
                var position = new Vector3(Transform.position.x + x, Transform.position.y + y);
                Transform.position = position;
            }
        }

        /// <summary>
        /// Also sets z to 0.
        /// </summary>
        public void SetPositionXY(float x, float y)
        {
            Transform.position = new Vector3(x, y);
        }

        /// <summary>
        /// Vector3 is a struct, so this copies the position, changes one axis and writes the whole
        /// value back, keeping the other two axes.
        /// </summary>
        public void SetPositionX(float x)
        {
            var position = Transform.position;
            position.x = x;
            Transform.position = position; 
        }

        public void SetPositionY(float y)
        {
            var position = Transform.position;
            position.y = y;
            Transform.position = position;
        }
    }
}
