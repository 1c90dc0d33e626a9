// Stand-in for the Unity engine (UnityEngine.UI, and UnityEngine's CanvasGroup and TextGenerator):
// plain UI components so the game's scripts run outside Unity. Nothing is drawn; state is kept.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Fades and gates the UI below it: a button under a group that is not interactable can't be pressed.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    /// <summary>
    /// Without a font renderer best fit keeps the largest size allowed.
    /// </summary>
    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        /// <summary>
        /// Nothing is drawn here, so there is no mesh to rebuild.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
        }

        /// <summary>
        /// Fades the colour's alpha to the target over the duration (there is no separate renderer alpha here).
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            StartCoroutine(Fade(alpha, duration, ignoreTimeScale));
        }

        private IEnumerator Fade(float alpha, float duration, bool ignoreTimeScale)
        {
            float start = color.a;
            for (float t = 0f; t < duration; )
            {
                yield return null;
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                color.a = Mathf.Lerp(start, alpha, t / duration);
            }
            color.a = alpha;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;

        public TextGenerator cachedTextGenerator
        {
            get { return new TextGenerator { fontSizeUsedForBestFit = resizeTextMaxSize }; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>
        /// Interactable itself and under no CanvasGroup that is not.
        /// </summary>
        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Invoke does nothing while its button can't be pressed, so the host presses a button by invoking it.
        /// </summary>
        public class ButtonClickedEvent : UnityEvent
        {
            internal Button button;

            public override void Invoke()
            {
                if (button == null || button.IsInteractable())
                {
                    base.Invoke();
                }
            }
        }

        private ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get
            {
                clicked.button = this;
                return clicked;
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public float minValue;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        private float current;

        /// <summary>
        /// Clamped to minValue..maxValue; a change calls onValueChanged.
        /// </summary>
        public float value
        {
            get
            {
                return current;
            }
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    /// <summary>
    /// A triangle list of vertices, three a triangle.
    /// </summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            vertices.AddRange(verts);
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void Clear()
        {
            vertices.Clear();
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        protected Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>
    /// Hits the active, enabled raycast-target graphics at or below this object whose screen rectangle holds the point,
    /// topmost (last in the hierarchy) first. A graphic's rectangle has its RectTransform's sizeDelta, centred at the
    /// screen centre plus the anchoredPositions of it and its parents.
    /// </summary>
    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            List<Graphic> graphics = new List<Graphic>();
            Collect(transform, graphics);
            for (int i = graphics.Count - 1; i >= 0; i--)
            {
                if (Holds(graphics[i], eventData.position))
                {
                    resultAppendList.Add(new RaycastResult());
                }
            }
        }

        private static void Collect(Transform t, List<Graphic> graphics)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            Graphic graphic = t.GetComponent<Graphic>();
            if (graphic != null && graphic.enabled && graphic.raycastTarget)
            {
                graphics.Add(graphic);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), graphics);
            }
        }

        private static bool Holds(Graphic graphic, Vector2 point)
        {
            RectTransform rect = graphic.transform as RectTransform;
            if (rect == null)
            {
                return false;
            }
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            for (Transform t = rect; t != null; t = t.parent)
            {
                RectTransform r = t as RectTransform;
                if (r != null)
                {
                    centre += r.anchoredPosition;
                }
            }
            Vector2 half = rect.sizeDelta / 2f;
            return Mathf.Abs(point.x - centre.x) <= half.x && Mathf.Abs(point.y - centre.y) <= half.y;
        }
    }
}
