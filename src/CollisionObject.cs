namespace FlickHockey
{
    /// <summary>
    /// Stores the plane ids for all the planes involved in collision testing.
    /// </summary>
    public enum CollisionPlaneId
    {
        /// <summary>
        /// These values are used as plane ids, so their order must stay as it is.
        /// </summary>
        kNegX = 0,
        kPosX,
        kNegZ,
        kPosZ,
        kCentreLineNegZ,
        kCentreLinePosZ,
    }

    /// <summary>
    /// An abstract base for collision objects which will allow them to be used
    /// in collision tests.
    /// </summary>
    public abstract class CollisionObject
    {
        /// <summary>
        /// The object is passed by ref, so a callee may replace the caller's reference.
        /// </summary>
        public abstract void CheckCollision (ref CollisionObject collisionObject, float gameTime);
        public abstract void SetCollisionOccured (bool state);
        public abstract bool CollisionOccured ();
    }
}
