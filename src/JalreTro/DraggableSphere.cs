/*
 * Component tied to a RopeParent that also runs in edit mode; it keeps a radius, a color, a parent
 * Transform and a private last position, and exposes a drag-end callback.
 */
using UnityEngine;

namespace JalreTro
{
    [ExecuteAlways]
    public class DraggableSphere : MonoBehaviour
    {
        public RopeParent ropeParent;
        public float radius = 1;
        public Color color = Color.black;
        public Transform parent;
        private Vector3 lastPosition;
        public OnDragEnd onDragEnd;
        /// <summary>
        /// Subscribers receive a Transform; onDragEnd stays null until something is assigned to it.
        /// </summary>
        public delegate void OnDragEnd(Transform position);
        private void Start()
        {
        }
        private void Update()
        {
        }
    }
}
