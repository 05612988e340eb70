/*
 * Byte-backed storage kind: Shared 0 or Individual 1.
 */
namespace Galnoras.Common
{
    public enum StorageType : byte
    {
        Shared = 0,

        Individual = 1
    }
}
