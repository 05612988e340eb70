namespace Galnoras.Common
{
#region StrikeoutToolMode

    /// <summary>
    /// Strikeout tool mode
    /// </summary>
    internal enum StrikeoutToolMode : byte
    {
        /// <summary>
        /// Strikeout is 0x00, so a default StrikeoutToolMode is Strikeout.
        /// </summary>
        Strikeout = 0x00,
        Remove = 0x01
    }

#endregion
}
