// Stand-in for Unity's animation system: not Unity. A state lasts one second; Play, activation and Rebind restart it;
// a StateMachineBehaviour added to the Animator gets OnStateExit when the state ends.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "Default";
        public float normalizedTime;
        /// <summary>Behaviours of the state machine (set by the scene builder).</summary>
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        const float length = 1f;

        void OnEnable() { Rebind(); }

        public void Rebind() { normalizedTime = 0f; }
        public void Play(string stateName) { state = stateName; normalizedTime = 0f; }
        public void Play(int stateNameHash) { normalizedTime = 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = normalizedTime, length = length };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state, length = length } } };
        }

        internal override void Tick()
        {
            float before = normalizedTime;
            normalizedTime += Time.deltaTime * speed / length;
            if (before < 1f && normalizedTime >= 1f)
                foreach (StateMachineBehaviour b in new List<StateMachineBehaviour>(behaviours))
                    b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
    }

    public struct AnimatorClipInfo { public AnimationClip clip; }

    public class AnimationClip : Object { public float length; }

    public class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
