/*
 * Combinable bit flags for script value kinds; for example, Null | Undefined is 3, and Empty is
 * zero.
 */
using System;

[Flags]
internal enum ScriptValueKind : int {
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
