/*
 * Exposes an inspector-set collision size as a read-only property.
 */
using UnityEngine;

namespace TunnelGame {
    public class Drop : MonoBehaviour
    {
        [SerializeField]
        private float collisionSize;
        public float CollisionSize => collisionSize;
    }
}
