// Stand-in for UnityEngine.Animator, AnimationCurve and Keyframe: parameters are kept, clip events declared by the host run when a parameter takes their value (entry-state ones when it starts), OnAnimatorIK is sent when the IK pass is on, bones are found by name, curves are linear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { }

    public enum HumanBodyBones { RightHand }

    // A method sent to the animator's object `delay` seconds after `parameter` takes `value` (with the event's argument), as an animation event would.
    [Serializable]
    public class ClipEvent
    {
        public string parameter;
        public object value;
        public string method;
        public float delay;
        public object argument;
    }

    public class Animator : Behaviour
    {
        [Serializable]
        class Parameter
        {
            public string name;
            public object value;
        }

        [SerializeField] List<ClipEvent> m_ClipEvents = new List<ClipEvent>();
        [SerializeField] List<Parameter> m_Parameters = new List<Parameter>();
        [SerializeField] bool m_IKPass;

        [NonSerialized] float m_LookAtWeight;
        [NonSerialized] Vector3 m_LookAtPosition;
        [NonSerialized] readonly Dictionary<HumanBodyBones, Quaternion> m_BoneLocalRotations = new Dictionary<HumanBodyBones, Quaternion>();

        public void AddClipEvent(string parameter, object value, string method, float delay, object argument = null)
        {
            m_ClipEvents.Add(new ClipEvent { parameter = parameter, value = value, method = method, delay = delay, argument = argument });
        }

        public void SetTrigger(string name) { Set(name, true, true); }
        public void SetBool(string name, bool value) { Set(name, value, false); }
        public void SetInteger(string name, int value) { Set(name, value, false); }
        public void SetFloat(string name, float value) { Set(name, value, false); }

        public bool GetBool(string name) { object v = Get(name); return v is bool b && b; }
        public int GetInteger(string name) { object v = Get(name); return v == null || v is bool ? 0 : Convert.ToInt32(v); }
        public float GetFloat(string name) { object v = Get(name); return v == null || v is bool ? 0f : Convert.ToSingle(v); }

        public void SetLookAtWeight(float weight) { m_LookAtWeight = weight; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { m_LookAtPosition = lookAtPosition; }
        public void SetBoneLocalRotation(HumanBodyBones humanBoneId, Quaternion rotation) { m_BoneLocalRotations[humanBoneId] = rotation; }

        // The humanoid bone: the object below the animator named as the bone (the stand-in's avatar maps bones by name).
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            return GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == humanBoneId.ToString());
        }

        // The entry state's clip events (declared with no parameter) run once the animator starts playing.
        void OnEnable()
        {
            foreach (ClipEvent e in m_ClipEvents) if (e.parameter == null) Schedule(e);
        }

        // With the IK pass on (as set on the controller's layer), OnAnimatorIK goes each frame to the started scripts beside it.
        internal void IKPass()
        {
            if (!m_IKPass || !isActiveAndEnabled) return;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                if (b.m_Started && b.isActiveAndEnabled) Runtime.Call(b, "OnAnimatorIK", 0);
        }

        void Schedule(ClipEvent e)
        {
            string method = e.method;
            Host.Schedule(e.delay, () => { if (isActiveAndEnabled) Host.Send(gameObject, method, null); }, this);
        }

        object Get(string name)
        {
            Parameter p = m_Parameters.Find(x => x.name == name);
            return p == null ? null : p.value;
        }

        // A trigger fires its events every time it is set; other parameters only when their value changes.
        void Set(string name, object value, bool trigger)
        {
            Parameter p = m_Parameters.Find(x => x.name == name);
            if (p == null) { p = new Parameter { name = name }; m_Parameters.Add(p); }
            bool changed = p.value == null || !Same(p.value, value);
            p.value = value;
            if (!trigger && !changed) return;
            foreach (ClipEvent e in m_ClipEvents)
            {
                if (e.parameter != name || !Same(e.value, value)) continue;
                string method = e.method;
                object argument = e.argument;
                Host.Schedule(e.delay, () => { if (isActiveAndEnabled) Host.Send(gameObject, method, argument); }, this);
            }
        }

        static bool Same(object a, object b)
        {
            if (a is bool || b is bool || a == null || b == null) return Equals(a, b);
            return Convert.ToDouble(a) == Convert.ToDouble(b);
        }

        public string Describe()
        {
            string values = string.Join(", ", m_Parameters.Select(p => p.name + "=" + p.value));
            return "Animator " + name + (enabled ? "" : " (disabled)") + ": " + (values.Length > 0 ? values : "no parameters")
                   + (m_LookAtWeight > 0f ? ", looking at " + m_LookAtPosition : "")
                   + string.Concat(m_BoneLocalRotations.Select(b => ", " + b.Key + " local rotation " + b.Value.eulerAngles));
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys = new Keyframe[0];

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys.OrderBy(k => k.time).ToArray(); }

        // Linear between keys, held at the first and last key outside them.
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                if (time <= b.time) return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
