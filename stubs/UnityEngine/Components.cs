// A plain stand-in for the Unity engine: cameras, textures, the character controller, curves and canvas groups. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public RenderTexture targetTexture;

        /// <summary>The scene's first camera.</summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>Moves its object; the ground is y = 0.</summary>
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 target = transform.position + motion;
            isGrounded = target.y <= 0f;
            target.y = Math.Max(target.y, 0f);
            transform.position = target;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Linear between its keys, level outside them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                }
            }
            return keys.Last().value;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly System.Collections.Generic.List<UnityAction> listeners = new System.Collections.Generic.List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var listener in listeners.ToList())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using System.Collections;
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        /// <summary>The alpha the graphic is drawn with; CrossFadeAlpha moves it.</summary>
        public float alpha = 1f;

        public void CrossFadeAlpha(float target, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, target, duration));

        IEnumerator Fade(float from, float target, float duration)
        {
            for (float time = 0f; time < duration; time += Time.deltaTime)
            {
                alpha = from + (target - from) * time / duration;
                yield return null;
            }
            alpha = target;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;

        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public static class LayoutRebuilder
    {
        /// <summary>Nothing is laid out here: the sibling order is the layout.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    using System.Collections.Generic;

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        /// <summary>Set by the host for the frame.</summary>
        public bool pointerOverGameObject;

        void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject() => pointerOverGameObject;
    }

    public class PointerEventData
    {
        public List<GameObject> hovered = new List<GameObject>();
        public Vector2 position;
        public Vector2 delta;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
