// Stand-in for the Unity engine (UnityEngine.Events and UnityEngine.EventSystems): events, pointer handlers, EventSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Listeners added while a scene is being built stand for the ones a scene file keeps (persistent).
        internal sealed class Listener { public Delegate call; public bool persistent; }
        internal List<Listener> listeners = new List<Listener>();

        internal void Add(Delegate d) { if (d != null) listeners.Add(new Listener { call = d, persistent = Engine.Suspended }); }
        internal void Remove(Delegate d) { int i = listeners.FindIndex(l => !l.persistent && l.call.Equals(d)); if (i >= 0) listeners.RemoveAt(i); }
        public void RemoveAllListeners() { listeners.RemoveAll(l => !l.persistent); }
        internal T[] Calls<T>() where T : Delegate { return listeners.ConvertAll(l => (T)l.call).ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (var c in Calls<UnityAction>()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (var c in Calls<UnityAction<T0>>()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here. Unity's BaseEventData keeps it to reach the
        /// current input module and the selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public bool dragging { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        protected override void OnEnable() { if (current == null) current = this; }
        protected override void OnDisable() { if (current == this) current = null; }
    }

    internal static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        static bool Valid(Component c) { return !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled); }
        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (var c in go.components) if (c is T && Valid(c)) return true;
            return false;
        }
        public static GameObject GetEventHandler<T>(GameObject go) where T : IEventSystemHandler
        {
            for (var t = go?.transform; t != null; t = t.parent) if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (!CanHandleEvent<T>(target)) return false;
            foreach (var c in target.components.ToArray())
                if (c is T h && Valid(c))
                {
                    try { functor(h, eventData); } catch (Exception e) { Debug.LogException(e); }
                }
            return true;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            var go = GetEventHandler<T>(root);
            Execute(go, eventData, callbackFunction);
            return go;
        }
    }
}
