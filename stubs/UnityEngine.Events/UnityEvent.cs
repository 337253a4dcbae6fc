// Stand-in for UnityEngine.Events (Unity is not here): UnityAction delegates and UnityEvent with
// editor-wired ("persistent") calls kept as data, so they survive Instantiate, plus runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // One editor-wired call: a method by name on a target object, with an optional fixed argument.
    [Serializable]
    public class PersistentCall
    {
        public enum Mode { Default, Int }

        public Object target;
        public string methodName;
        public Mode mode;
        public int intArgument;

        // eventArgs are the arguments of the event (none for UnityEvent, one for UnityEvent<T>).
        // Default mode takes the event's arguments when the method has them, else no argument.
        public void Invoke(object[] eventArgs)
        {
            if (target == null || string.IsNullOrEmpty(methodName)) return;
            object[] args = mode == Mode.Int ? new object[] { intArgument } : eventArgs;
            MethodInfo m = Find(args) ?? (mode == Mode.Default ? Find(args = Array.Empty<object>()) : null);
            if (m == null) throw new MissingMethodException(target.GetType().Name, methodName);
            m.Invoke(target, args);
        }

        MethodInfo Find(object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == methodName && Fits(m.GetParameters(), args)) return m;
            return null;
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
                if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            return true;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        [NonSerialized]
        protected List<Delegate> m_Calls;

        protected List<Delegate> Calls => m_Calls ??= new List<Delegate>();

        // Host side: wires a call as the editor would (method by name on target, private ones too).
        public void AddPersistentListener(Object target, string methodName) => Add(target, methodName, PersistentCall.Mode.Default);
        public void AddPersistentListener(Object target, string methodName, int argument) =>
            Add(target, methodName, PersistentCall.Mode.Int).intArgument = argument;

        PersistentCall Add(Object target, string methodName, PersistentCall.Mode mode)
        {
            (m_PersistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall { target = target, methodName = methodName, mode = mode });
            return m_PersistentCalls[m_PersistentCalls.Count - 1];
        }

        public void RemoveAllListeners() => Calls.Clear();

        // Persistent calls first, then runtime listeners, as Unity does; listeners added during
        // the call run from the next Invoke on.
        protected void InvokeAll(object[] args, Action<Delegate> call)
        {
            if (m_PersistentCalls != null)
                foreach (PersistentCall pc in m_PersistentCalls.ToArray()) pc.Invoke(args);
            foreach (Delegate d in Calls.ToArray()) call(d);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Calls.Add(call);
        public void RemoveListener(UnityAction call) => Calls.Remove(call);
        public void Invoke() => InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => Calls.Remove(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
    }
}
