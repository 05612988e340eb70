/*
 * Byte-backed notification delivery states: Pending 0, Sent 1, Failed 2.
 */
namespace Galnoras.Common
{
    public enum NotificationStatus : byte
    {
        Pending = 0,

        Sent = 1,

        Failed = 2
    }
}
