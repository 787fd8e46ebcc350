// Stand-in of the Unity engine's MonoBehaviour, coroutines and yield instructions, written for the
// project's scripts: coroutines run at once to their first yield and are resumed by Engine's frames.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;   // set only when started by name, as StopCoroutine(name) needs
        internal object waitingFor;
        internal double resumeAt;
        internal long lastFrame;
        internal bool done, stopped;

        internal bool Ready => !stopped && lastFrame < Engine.frameCount && waitingFor switch
        {
            WaitForSeconds _ => Engine.time >= resumeAt,
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            _ => true,
        };

        /// <summary>Runs the routine to its next yield; an exception is printed and ends it.</summary>
        internal void Step()
        {
            lastFrame = Engine.frameCount;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
                waitingFor = routine.Current;
                if (waitingFor is WaitForSeconds w)
                    resumeAt = Engine.time + w.seconds;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartByName(methodName, false, null);
        public Coroutine StartCoroutine(string methodName, object value) => StartByName(methodName, true, value);

        Coroutine StartByName(string methodName, bool hasValue, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, hasValue ? 1 : 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Begin((IEnumerator)m.Invoke(this, hasValue ? new[] { value } : null), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { routine = routine, owner = this, methodName = methodName };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Stops the coroutines of this behaviour started under that name; whoever waits on them never resumes.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName))
                c.stopped = true;
            Engine.coroutines.RemoveAll(c => c.stopped);
        }

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Engine.time + time));

        public static void print(object message) => Debug.Log(message);

        /// <summary>Instantiate copies the script's public fields, as the engine does.</summary>
        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic)
                        f.SetValue(this, f.GetValue(source));
        }
    }
}
