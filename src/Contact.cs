using ion;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace FlickHockey
{
    /// <summary>
    /// Stores the data about a collision which has occurred on a physics
    /// step.
    /// </summary>
    public struct Contact
    {
        // The entity pair involved in the collision.
        public Entity m_entity0, m_entity1;

        // The mixed restitution of the entities.
        public float m_restitution;

        // The contact normal.
        public Vector3 m_contactNormal;

        // The collision time.
        public float m_collisionTime;
    }
}
