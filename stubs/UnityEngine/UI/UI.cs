// Stand-in for UnityEngine.UI: the uGUI components the scripts use. They hold what the scripts set
// (text, sprite, fill, value); Button.onClick is invoked by a tap that the player program sends.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        /// <summary>The alpha the last CrossFadeAlpha goes to (shown at once: nothing is drawn).</summary>
        public float FadedAlpha = 1f;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { FadedAlpha = alpha; }
    }
    public class Image : Graphic { public Sprite sprite; public float fillAmount = 1f; }
    public class Text : Graphic { public string text = ""; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable, EventSystems.IPointerClickHandler
    {
        public void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Slider : Selectable { public float value; }
    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A call set in the Inspector: a method of a component, with an object argument or none.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
    }

    /// <summary>Listeners added by code, and the persistent calls of the data, which clones keep.</summary>
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                System.Reflection.MethodInfo m = Messages.Find(call.target.GetType(), call.methodName);
                try { m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new object[] { call.argument }); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}
