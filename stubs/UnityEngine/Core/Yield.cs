// Stand-in for the yield instructions of Unity's coroutines.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal object m_Wait;
        internal bool m_Done, m_EndOfFrame;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Lacks Unity's allowSceneActivation, priority and completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
