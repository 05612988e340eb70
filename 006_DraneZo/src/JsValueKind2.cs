/*
 * JavaScript value kinds as flags. Empty is zero and every other member is a distinct single bit,
 * so kinds combine with bitwise OR.
 */
using System;

[Flags]
internal enum JsValueKind2
{
    Empty = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Symbol = 64,
    BigInt = 128,
    Object = 256
}
