/*
 * Share direction flags; All equals SharedByUser | SharedWithUser, 0x01 | 0x02 = 0x03.
 */
using System;

namespace Galnoras.Common
{
#region SharesTypes

    /// <summary>
    /// Access shares type
    /// </summary>
    [Flags]
    internal enum SharesTypes
    {
        SharedByUser = 0x0001,
        SharedWithUser = 0x0002,
        All = 0x0003
    }

#endregion
}
