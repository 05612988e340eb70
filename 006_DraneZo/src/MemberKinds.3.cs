/*
 * Declares combinable flags, one bit each from 1 through 64, with None as zero.
 */
using System;

[Flags]
internal enum MemberKinds : int
{
    None = 0,
    Data = 1,
    Get = 2,
    Set = 4,
    Init = 8,
    Constructor = 16,
    Method = 32,
    Property = 64,
}
