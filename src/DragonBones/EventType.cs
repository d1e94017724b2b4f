namespace DragonBones
{
    /// <summary>
    /// - The event type.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// None is -1 so it can never clash with the real event codes 10 and 11.
        /// </summary>
        None = -1,
        Frame = 10,
        Sound = 11,
    }
}
