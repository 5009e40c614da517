// Stand-in for the Corgi Engine (MoreMountains.Tools and MoreMountains.CorgiEngine), a Unity asset that
// no registry serves: the members the game scripts use, doing plain bookkeeping with no physics.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.Tools
{
    // The object of this type in the scene, else a new one.
    public class MMSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;
        public static T Instance => _instance = Find(_instance, false);

        internal static T Find(T current, bool persistent)
        {
            if (current != null)
            {
                return current;
            }
            T found = (T)FindObjectsOfType(typeof(T)).FirstOrDefault() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            if (persistent)
            {
                DontDestroyOnLoad(found);
            }
            return found;
        }
    }

    // As MMSingleton, kept across scene loads.
    public class MMPersistentSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;
        public static T Instance => _instance = MMSingleton<T>.Find(_instance, true);
    }
}

namespace MoreMountains.CorgiEngine
{
    public class Character : MonoBehaviour { }

    public class CharacterHorizontalMovement : MonoBehaviour
    {
        public float MovementSpeed = 6f;
        public bool MovementForbidden;
    }

    public class GameManager : MMPersistentSingleton<GameManager> { public bool InDialogueInteraction; }

    public class InputManager : MMSingleton<InputManager> { public bool InputDetectionActive = true; }

    public class GUIManager : MMSingleton<GUIManager>
    {
        public GameObject HUD;

        public virtual void SetHUDActive(bool state)
        {
            if (HUD != null)
            {
                HUD.SetActive(state);
            }
        }
    }

    public class LevelManager : MMSingleton<LevelManager>
    {
        public List<Character> Players = new List<Character>();

        // A killed character is taken out of play.
        public virtual void KillPlayer(Character player) => player.gameObject.SetActive(false);
    }

    // Rises by MovementSpeed units a second, so speed 0 stands still.
    public class MovingPlatform : MonoBehaviour
    {
        public float MovementSpeed;
        private void Update() => transform.Translate(Vector3.up * MovementSpeed * Time.deltaTime);
    }

    public class Pushable : MonoBehaviour
    {
        private Vector3 StartPosition;
        private void Start() => StartPosition = transform.position;
        public virtual void ResetPushable() => transform.position = StartPosition;
    }
}
