// Stand-in for the Unity engine: MonoBehaviour with coroutines and Invoke, run by EngineHost's frames.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.PendingInvoke(this, methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.PendingInvoke(this, methodName, Time.time + time, repeatRate));
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        int resumeFrame;
        float resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => EngineHost.frame >= resumeFrame && Time.time >= resumeTime - 1e-4f;

        internal void Advance()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (System.Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
            if (done)
            {
                return;
            }
            resumeFrame = EngineHost.frame + 1;
            // Yielding null or another Coroutine resumes the routine on the next frame here,
            // unlike Unity, which waits for a yielded Coroutine to finish.
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }
}
