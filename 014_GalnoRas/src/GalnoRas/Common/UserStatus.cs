/*
 * Byte-sized user statuses; Active is zero, so it is the default.
 */
namespace Galnoras.Common
{
#region UserStatus

    /// <summary>
    /// User statuses
    /// </summary>
    internal enum UserStatus : byte
    {
        Active = 0x00,
        Suspened = 0x01,
        Disabled = 0x02
    }

#endregion
}
