/*
 * Flag set of script value kinds; each named kind is a single bit, with 32 unused, so kinds can be
 * combined.
 */
using System;

[Flags]
internal enum JsValueKind
{
    None = 0,

    Undefined = 1,

    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Symbol = 64,
    BigInt = 128,

    Object = 256,
}
