/*
 * Byte-sized refresh flags; None is zero, and both refreshes together give 0x03.
 */
using System;

namespace Galnoras.Common
{
#region StorageSyncOptions

    [Flags]
    internal enum StorageSyncOptions : byte
    {
        None = 0x00,
        RefreshContent = 0x01,
        RefreshMetadata = 0x02
    }

#endregion
}
