// Stand-in for the Unity engine, not the engine itself: the components, UI, scene loading and input
// types the scripts use. Nothing is drawn or simulated; AudioSource prints what it would play.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Moves its object by velocity each frame; no gravity and no collisions.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    /// <summary>
    /// An orthographic camera with a 16:9 view.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public bool InView(Vector3 point)
        {
            return Math.Abs(point.x - transform.position.x) <= orthographicSize * 16 / 9 && Math.Abs(point.y - transform.position.y) <= orthographicSize;
        }
    }

    /// <summary>
    /// Records the state it plays. Clips take no time; a clip's animation event (clip name to
    /// method name, set by the scene) is sent to the object when the clip plays.
    /// </summary>
    public class Animator : Component
    {
        public string state;
        public Dictionary<string, string> events = new Dictionary<string, string>();

        public void Play(string stateName)
        {
            state = stateName;
            if (events.TryGetValue(stateName, out var method))
            {
                gameObject.SendMessage(method);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// This stand-in's speaker: prints a line for each sound it plays or stops.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("[sound] play " + clip.name);

        public void Stop() => Console.WriteLine("[sound] stop " + clip?.name);

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("[sound] one shot " + oneShot.name);
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal int index;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is built by the builder the start registered for that index, a few frames on.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.loading = new AsyncOperation { index = sceneBuildIndex };
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Shadow : Component
    {
        public Color effectColor;
    }
}
