// Stand-in for Unity's Standard Assets 2D camera follow (UnityStandardAssets._2D): a working follow camera.
// It moves its camera after the target with damping, looks ahead the way the target moves sideways, and keeps
// within the min/max bounds.
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;
        public float damping = 1f;
        public float lookAheadFactor = 3f;
        public float lookAheadReturnSpeed = 0.5f;
        public float lookAheadMoveThreshold = 0.1f;
        public Vector2 maxXAndY = new Vector2(1000f, 1000f);
        public Vector2 minXAndY = new Vector2(-1000f, -1000f);
        private Transform lastTarget;
        private Vector3 lastTargetPosition;
        private Vector3 lookAhead;
        private Vector3 velocity;

        private void Update()
        {
            if (target == null || Time.deltaTime <= 0f)
            {
                return;
            }
            if (target != lastTarget)
            {
                lastTarget = target;
                lastTargetPosition = target.position;
            }
            float movedX = target.position.x - lastTargetPosition.x;
            if (System.Math.Abs(movedX) > lookAheadMoveThreshold)
            {
                lookAhead = Vector3.right * lookAheadFactor * System.Math.Sign(movedX);
            }
            else
            {
                lookAhead = Vector3.MoveTowards(lookAhead, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
            }
            Vector3 aim = target.position + lookAhead;
            // The camera keeps its own z here, whereas the Standard Assets class aims at the
            // target's z plus the camera's offset from it taken in Start.
            aim.z = transform.position.z;
            Vector3 position = Vector3.SmoothDamp(transform.position, aim, ref velocity, damping);
            position.x = Mathf.Clamp(position.x, minXAndY.x, maxXAndY.x);
            position.y = Mathf.Clamp(position.y, minXAndY.y, maxXAndY.y);
            transform.position = position;
            lastTargetPosition = target.position;
        }
    }
}
