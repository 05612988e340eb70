/*
 * Byte sync flags; RefreshContent | RefreshMetadata gives 3, and None gives 0.
 */
namespace Galnoras.Common
{
    using System;

    [Flags]
    public enum StorageSyncOptions : byte
    {
        None = 0,
        RefreshContent = 1,
        RefreshMetadata = 2
    }
}
