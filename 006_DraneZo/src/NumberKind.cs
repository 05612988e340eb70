/*
 * Flags enum of value kinds in which bit value 32 is skipped between Number (16) and Symbol (64).
 */
using System;

[Flags]
internal enum NumberKind
{
    None = 0,

    Undefined = 1,

    Null = 2,

    Boolean = 4,

    String = 8,

    Number = 16,

    Symbol = 64,

    BigInt = 128,

    Object = 256
}
