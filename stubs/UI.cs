// Stand-in for Unity's UI (CanvasGroup, UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems)
// and TextMeshPro: not Unity; the components keep what the game sets, and Engine.Click delivers taps.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        /// <summary>The scene is not written: the content is the child "Content", made on first look-up.</summary>
        public RectTransform content { get { return (RectTransform)transform.Find("Content"); } }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named by the scripts' usings only; no member is called.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Named by the scripts' usings only.</summary>
    public class FormerlySerializedAsAttribute : System.Attribute { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
