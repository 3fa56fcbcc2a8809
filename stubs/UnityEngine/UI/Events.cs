// Stand-in for UnityEngine.Events (UnityAction, UnityEvent): runtime listeners called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        private List<UnityAction<T0>> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            if (listeners == null) listeners = new List<UnityAction<T0>>();
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (listeners == null) return;
            // Only run-time listeners are called; Unity also calls persistent, Inspector-set ones.
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
