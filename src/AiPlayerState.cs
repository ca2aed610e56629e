namespace FlickHockey
{
    /// <summary>
    /// Simple enumeration describing all of the different states
    /// the ai can be in, regarding what <see cref="FlickHockey.Player"/>
    /// function type it should be using.
    /// </summary>
    public enum AiPlayerState
    {
        /// <summary>
        /// Starts at zero, so the default value is waiting; kAiNone is last rather than the
        /// default.
        /// </summary>
        kAiWaiting = 0,
        kAiKickOff,
        kAiReacting,
        kAiBlocking,
        kAiPositioning,
        kAiStriking,
        kAiResetting,
        kAiNone,
    }
}
