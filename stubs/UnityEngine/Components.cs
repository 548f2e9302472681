// A plain stand-in for the Unity engine: the built-in components that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// Play, Pause and PlayOneShot only print a line, unlike Unity, which plays or pauses
        /// sound.
        /// </summary>
        public void Play() => Debug.Log(gameObject.name + " plays " + clip?.name);

        public void Pause() => Debug.Log(gameObject.name + " pauses " + clip?.name);

        public void PlayOneShot(AudioClip clip) => Debug.Log(gameObject.name + " plays " + clip?.name);
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material own;

        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, GameObject> shows = new Dictionary<string, GameObject>();
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public bool GetBool(string name) => flags.GetValueOrDefault(name);

        /// <summary>
        /// SetBool here only stores the flag and shows or hides the object mapped in shows, unlike
        /// Unity's Animator, which drives animation states.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            flags[name] = value;
            if (shows.TryGetValue(name, out var shown))
            {
                shown.SetActive(value);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call) => calls += call;

            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
