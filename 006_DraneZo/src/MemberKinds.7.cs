/*
 * Bit-flag member kinds in which each value is a distinct power of two, so kinds combine; for
 * example, Get | Set gives 6.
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
