// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners run in the order added; a change made while invoking counts from the next Invoke, as in Unity.
    public abstract class UnityEventBase<D> where D : Delegate
    {
        protected readonly List<D> calls = new List<D>();
        public void AddListener(D call) => calls.Add(call);
        protected D[] Snapshot() => calls.ToArray();
    }

    [Serializable] public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var c in Snapshot()) c(); }
    }

    [Serializable] public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 a) { foreach (var c in Snapshot()) c(a); }
    }
}
