/*
 * Byte-coded access levels; Inherited and Denied take the two highest byte values, 0xfe and 0xff.
 */
namespace Galnoras.Common
{
#region AccessLevel

    /// <summary>
    /// Access level
    /// </summary>
    internal enum AccessLevel : byte
    {
        Private = 0x00,
        Restricted = 0x01,
        Public = 0x02,
        Inherited = 0xfe,
        Denied = 0xff
    }

#endregion
}
