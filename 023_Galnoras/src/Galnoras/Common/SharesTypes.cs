/*
 * Share direction flags; All combines SharedByUser and SharedWithUser into 0x3.
 */
namespace Galnoras.Common
{
    using System;

    [Flags]
    public enum SharesTypes
    {
        SharedByUser = 0x1,
        SharedWithUser = 0x2,
        All = SharedByUser | SharedWithUser
    }
}
