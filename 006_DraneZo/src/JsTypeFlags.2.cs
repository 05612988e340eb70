/*
 * Bit flags for script value types that can be combined with bitwise OR.
 */
using System;

#pragma warning disable 1591

[Flags]
internal enum JsTypeFlags
{
    None = 0,

    Undefined = 1,

    Null = 2,

    Boolean = 4,

    String = 8,

    Number = 0x10,

    /// <summary>
    /// The members are single bits from 1 to 0x100 with None at 0. The value 0x20 is not assigned
    /// to any member.
    /// </summary>
    Symbol = 0x40,

    BigInt = 0x80,

    Object = 0x100
}
