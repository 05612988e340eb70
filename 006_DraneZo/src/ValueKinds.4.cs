/*
 * Bit flags naming kinds of value, so that one mask can accept several kinds.
 */
using System;

[Flags]
internal enum ValueKinds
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
