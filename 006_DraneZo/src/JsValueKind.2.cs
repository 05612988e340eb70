/*
 * Flag set of JavaScript value kinds in which each kind is one bit, so kinds combine with OR; for
 * example, String|Number is 24.
 */
using System;

[Flags]
enum JsValueKind
{
    Empty = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
}
