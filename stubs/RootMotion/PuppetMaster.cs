// Stand-in for RootMotion's PuppetMaster ragdoll: the fields and calls the game uses, with no simulation.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public enum MuscleRemoveMode { Sever, Explode, Numb }

    public class Muscle
    {
        public class Props
        {
            public float mappingWeight = 1f;
        }
        public Props props = new Props();
        public ConfigurableJoint joint;
        public bool removed;
    }

    public class PuppetMaster : MonoBehaviour
    {
        public enum Mode { Active, Kinematic, Disabled }

        public Mode mode = Mode.Active;
        public float mappingWeight = 1f;
        public float pinWeight = 1f;
        public Muscle[] muscles = new Muscle[0];

        /// <summary>Marks the joint's muscle and the muscles below it removed; nothing else happens without a simulation.</summary>
        public void RemoveMuscleRecursive(ConfigurableJoint joint, bool attachTarget, bool blockTargetAnimation, MuscleRemoveMode removeMode)
        {
            foreach (Muscle m in muscles)
                for (Transform t = m.joint == null ? null : m.joint.transform; t != null; t = t.parent)
                    if (joint != null && t == joint.transform) m.removed = true;
        }
    }

    public class MuscleCollisionBroadcaster : MonoBehaviour
    {
        public PuppetMaster puppetMaster;
        public int muscleIndex;
    }

    /// <summary>Sits on a muscle's joint; a broken joint removes its muscle and those below it from the puppet.</summary>
    public class JointBreakBroadcaster : MonoBehaviour
    {
        public PuppetMaster puppetMaster;
        public int muscleIndex;

        void OnJointBreak()
        {
            if (!enabled || puppetMaster == null) return;
            puppetMaster.RemoveMuscleRecursive(puppetMaster.muscles[muscleIndex].joint, true, true, MuscleRemoveMode.Sever);
        }
    }
}
