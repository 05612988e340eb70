/*
 * Bit flags for member kinds; values combine, so Get | Set gives 6.
 */
using System;
using System.Security.Permissions;

using DraneZo;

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
    Property = 64
}
