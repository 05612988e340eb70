/*
 * Bit-flag set of script value kinds; 32 is skipped and None is zero.
 */
using System;

[Flags]
internal enum JsValueKind : int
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
