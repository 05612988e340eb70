/*
 * Byte-sized storage type; Shared is zero and therefore the default.
 */
namespace Galnoras.Common
{
#region StorageType

    internal enum StorageType : byte
    {
        Shared = 0x00,
        Individual = 0x01
    }

#endregion
}
