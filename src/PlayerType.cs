namespace FlickHockey
{
    /// <summary>
    /// Simple enumeration describing the different types
    /// of player
    /// </summary>
    public enum PlayerType
    {
        /// <summary>
        /// Zero, the default value, is a human player.
        /// </summary>
        kHumanPlayer = 0,
        kAiPlayer,
        kNetworkPlayer,
    }
}
