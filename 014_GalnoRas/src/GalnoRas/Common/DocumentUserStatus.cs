namespace Galnoras.Common
{
#region DocumentUserStatus

    /// <summary>
    /// Document user statuses
    /// </summary>
    internal enum DocumentUserStatus : byte
    {
        /// <summary>
        /// Pending is 0x00, the value an unset status field holds.
        /// </summary>
        Pending = 0x00,
        Accepted = 0x01,
        Declined = 0x02
    }

#endregion
}
