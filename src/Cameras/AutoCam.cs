/*
 * Camera rig that moves toward its target and turns to the target's heading.
 */
using UnityEngine;

namespace Cameras
{
    public class AutoCam : PivotBasedCameraRig
    {
        [SerializeField] private float m_MoveSpeed = 3f;
        [SerializeField] private float m_TurnSpeed = 1f;

        protected override void FollowTarget(float deltaTime)
        {
            transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime * m_MoveSpeed);
            Quaternion heading = Quaternion.Euler(0f, m_Target.eulerAngles.y, 0f);
            transform.rotation = Quaternion.Lerp(transform.rotation, heading, deltaTime * m_TurnSpeed);
        }
    }
}
