// Stand-in for Unity UI (UnityEngine.UI): the components keep state only (sprite, colour, text,
// fill, interactable) and a Button's onClick listeners, which the host invokes on a click.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class CanvasScaler : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour { }

    /// Clips its children's graphics to its RectTransform's rect (the host's show leaves out what
    /// lies outside).
    public class RectMask2D : MonoBehaviour { }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true, interactable = true;
    }

    public class BoxCollider2D : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        [System.NonSerialized] System.Collections.Generic.List<UnityAction> m_listeners = new System.Collections.Generic.List<UnityAction>();
        public void AddListener(UnityAction call) => m_listeners.Add(call);
        public void RemoveListener(UnityAction call) => m_listeners.Remove(call);
        /// Calls each listener; as in Unity, one whose target object was destroyed is skipped, and
        /// one that throws is logged while the rest still run.
        public void Invoke()
        {
            foreach (var l in m_listeners.ToArray())
            {
                if (l.Target is Object target && target == null) continue;
                try { l(); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
