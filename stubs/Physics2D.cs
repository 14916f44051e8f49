// A plain stand-in for the Unity engine, which is not rebuilt here: 2D boxes that sense each other
// and bodies that forces move. There is no collision response: walls are sensed, not solid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A box of its size centred on its object's position plus its offset.
    /// </summary>
    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 Extent { get; }

        /// <summary>
        /// Fills results with every other collider on an active object whose box overlaps this
        /// one, trigger colliders only when the filter asks for them, and returns how many.
        /// </summary>
        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            foreach (var other in PlayerLoop.Active<Collider2D>())
            {
                if (other != this && (contactFilter.useTriggers || !other.isTrigger) && Gap(other) < 0.0f)
                {
                    results.Add(other);
                }
            }
            return results.Count;
        }

        /// <summary>
        /// Whether the two boxes overlap or touch.
        /// </summary>
        public bool IsTouching(Collider2D collider)
        {
            return Gap(collider) <= 0.0f;
        }

        /// <summary>
        /// The wider of the gaps between the boxes along x and y: below zero they overlap.
        /// </summary>
        private float Gap(Collider2D other)
        {
            Vector3 between = (transform.position - other.transform.position) + new Vector3(offset.x - other.offset.x, offset.y - other.offset.y, 0.0f);
            float gapX = Math.Abs(between.x) - (Extent.x + other.Extent.x) / 2.0f;
            float gapY = Math.Abs(between.y) - (Extent.y + other.Extent.y) / 2.0f;
            return Math.Max(gapX, gapY);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal override Vector2 Extent { get { return size; } }
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
    }

    /// <summary>
    /// A body of mass 1: the physics step turns the frame's forces into velocity, slows it by the
    /// drag and moves the object.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        private Vector2 _force;

        public void AddForce(Vector2 force)
        {
            _force = _force + force;
        }

        internal void Step(float deltaTime)
        {
            velocity = (velocity + _force * deltaTime) * (1.0f / (1.0f + drag * deltaTime));
            _force = Vector2.zero;
            transform.position = transform.position + new Vector3(velocity.x * deltaTime, velocity.y * deltaTime, 0.0f);
        }
    }
}
