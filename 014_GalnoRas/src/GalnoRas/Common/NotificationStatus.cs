/*
 * Byte-sized notification delivery statuses; a new value defaults to Pending, which is zero.
 */
namespace Galnoras.Common
{
#region NotificationStatus

    /// <summary>
    /// Notification statuses
    /// </summary>
    internal enum NotificationStatus : byte
    {
        Pending = 0x00,
        Sent = 0x01,
        Failed = 0x02
    }

#endregion
}
