// Stand-in for RootMotion.FinalIK.AimIK: turns the solver's aim transform toward IKPosition by IKPositionWeight.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    [Serializable]
    public class IKSolverAim
    {
        public Transform transform;                  // the aiming transform (e.g. the gun)
        public Vector3 IKPosition;
        [Range(0f, 1f)] public float IKPositionWeight = 1f;
    }

    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();

        private void LateUpdate()
        {
            Transform aim = solver.transform;
            if (aim == null || solver.IKPositionWeight <= 0f) return;
            Vector3 direction = solver.IKPosition - aim.position;
            if (direction.sqrMagnitude < 1e-8f) return;
            Quaternion target = Quaternion.LookRotation(direction);
            // Turns the aim transform itself; FinalIK instead rotates bones so that it points
            // there.
            aim.rotation = Quaternion.Slerp(aim.rotation, target, Mathf.Clamp01(solver.IKPositionWeight));
        }
    }
}
