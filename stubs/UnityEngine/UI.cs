// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the state the scripts
// set and read, and buttons whose onClick runs both runtime and inspector-wired listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates UnityEngine.Events and UnityEngine.UI as plain state: the UI classes hold fields
    /// with no drawing or layout, and a UnityEvent's Invoke calls inspector-wired methods by name
    /// through reflection before the listeners added at runtime.
    /// </summary>
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        /// <summary>Listeners wired in the inspector: a target and a method name, copied by Instantiate.</summary>
        [NonSerialized] internal List<(Object target, string method)> persistent = new List<(Object, string)>();

        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var (target, method) in persistent)
                copy.persistent.Add((map.TryGetValue(target, out Object m) ? m : target, method));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var (target, method) in persistent.ToArray())
                if (target != null)
                    target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool preserveAspect;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public string text = "";
        public int characterLimit;
        public CharacterValidation characterValidation;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
