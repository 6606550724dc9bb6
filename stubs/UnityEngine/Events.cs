// Stand-in for the engine's serializable events (UnityEngine.Events): persistent listeners are a target and a method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        class PersistentCall
        {
            public Object target;
            public string method;
            public object argument;
            public bool hasArgument;
        }

        List<PersistentCall> calls = new List<PersistentCall>();
        internal List<Delegate> runtime = new List<Delegate>();

        // The engine's part: what the scene data would hold.
        public void AddPersistentListener(Object target, string methodName)
        {
            calls.Add(new PersistentCall { target = target, method = methodName });
        }

        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            calls.Add(new PersistentCall { target = target, method = methodName, argument = argument, hasArgument = true });
        }

        public int GetPersistentEventCount() { return calls.Count; }
        public Object GetPersistentTarget(int index) { return calls[index].target; }

        internal UnityEventBase Copy(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.runtime = new List<Delegate>();
            copy.calls = new List<PersistentCall>();
            foreach (PersistentCall c in calls)
            {
                copy.calls.Add(new PersistentCall { target = remap(c.target), method = c.method, argument = c.argument, hasArgument = c.hasArgument });
            }
            return copy;
        }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (c.target == null) continue;
                object[] values = c.hasArgument ? new[] { c.argument } : args;
                MethodInfo m = FindMethod(c.target.GetType(), c.method, values.Length) ?? FindMethod(c.target.GetType(), c.method, 0);
                if (m == null) throw new MissingMethodException(c.target.GetType().Name, c.method);
                Call(m, c.target, m.GetParameters().Length == 0 ? null : values);
            }
            foreach (Delegate d in runtime.ToArray())
            {
                Call(d.Method, d.Target, args.Length == 0 ? null : args);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters) return m;
                }
            }
            return null;
        }

        static void Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent also has RemoveListener and RemoveAllListeners; this stub has
        /// neither, so a listener added here cannot be taken off through this class.
        /// </summary>
        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent&lt;T0&gt; also has AddListener and RemoveListener taking a
        /// UnityAction&lt;T0&gt;; this stub has neither, and no UnityAction&lt;T0&gt; is declared.
        /// </summary>
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}
