/*
 * Base class for cameras that follow a target: keeps the target and runs the rig's follow step
 * every frame, after the target has moved.
 */
using UnityEngine;

namespace Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        [SerializeField] protected Transform m_Target;

        protected abstract void FollowTarget(float deltaTime);

        void LateUpdate()
        {
            if (m_Target != null)
            {
                FollowTarget(Time.deltaTime);
            }
        }

        public virtual void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }
    }
}
