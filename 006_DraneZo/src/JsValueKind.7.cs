/*
 * Bit flags combined with |; for example, Null | Boolean is 6, and 32 is unused.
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
