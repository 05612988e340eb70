/*
 * Combinable member-kind flags, each a distinct bit, so values can be ORed together: for example,
 * Get | Set equals 6.
 */
using System;

[Flags]
enum MemberKinds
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
