/*
 * Flags for member kinds, each on its own bit so that they combine with bitwise or; for example,
 * Data | Get is 3.
 */
using System;

[Flags]
internal enum MemberKinds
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
