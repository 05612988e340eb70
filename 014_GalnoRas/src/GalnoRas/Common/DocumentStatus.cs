namespace Galnoras.Common
{
#region DocumentStatus

    /// <summary>
    /// Document can have one of these statuses.
    /// </summary>
    internal enum DocumentStatus
    {
        /// <summary>
        /// Pending is zero, so a default DocumentStatus reads as Pending.
        /// </summary>
        Pending = 0x0000,
        Processing = 0x0001,
        Processed = 0x0002
    }

#endregion
}
