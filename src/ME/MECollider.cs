/*
 * A box collider given by size: its bounds are centred on the object's position.
 */
using UnityEngine;

namespace ME
{
    public class MECollider : MonoBehaviour
    {
        public Vector3 size;

        public Bounds GetBounds()
        {
            return new Bounds(transform.position, size);
        }
    }
}
