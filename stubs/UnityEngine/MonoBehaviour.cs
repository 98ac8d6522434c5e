// Stand-in for the Unity engine: Behaviour, MonoBehaviour messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) SendMessageOnce(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

        /// <summary>Awake once, then OnEnable when enabled: the object has become active.</summary>
        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                SendMessageOnce("Awake");
            }
            if (isEnabled && !destroyed) SendMessageOnce("OnEnable");
        }

        internal virtual void SendMessageOnce(string message) { }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A method of any access, declared here or in a base class.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        internal override void SendMessageOnce(string message)
        {
            MethodInfo m = FindMethod(GetType(), message);
            if (m == null) return;
            try
            {
                // A Start declared as an iterator returns its IEnumerator here and the result is
                // dropped, so its body never runs at all; Unity runs such a Start as a coroutine.
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                EngineLoop.LogException(GetType().Name + "." + message, e.InnerException);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(c);
            // A coroutine runs up to its first yield inside StartCoroutine.
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { EngineLoop.coroutines.ForEach(c => { if (c.owner == this && c.routine == routine) c.done = true; }); }
        public void StopCoroutine(string methodName) { EngineLoop.coroutines.ForEach(c => { if (c.owner == this && c.methodName == methodName) c.done = true; }); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { EngineLoop.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }

        /// <summary>Calls the named method after delay seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time }); }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil : YieldInstruction
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        /// <summary>Whether what it yielded lets it go on this frame.</summary>
        internal bool Ready()
        {
            if (steppedFrame == EngineLoop.frame) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case WaitUntil w: return w.predicate();
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Step()
        {
            steppedFrame = EngineLoop.frame;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineLoop.LogException("coroutine of " + owner.GetType().Name, e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (waitingFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
