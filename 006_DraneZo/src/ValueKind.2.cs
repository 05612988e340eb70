/*
 * Bit-flag kinds of value that combine with bitwise OR into one ValueKind.
 */
using System;

[Flags]
internal enum ValueKind
{
    /// <summary>
    /// Empty is zero, so HasFlag(Empty) is true for every value.
    /// </summary>
    Empty = 0,
    Undefined = (1 << 0),
    Null = 1 << 1,
    Boolean = 1 << 2,
    String = 1 << 3,
    Number = 1 << 4,
    /// <summary>
    /// Bit 5, the value 32, has no name; Symbol is 1 &lt;&lt; 6, which is 64.
    /// </summary>
    Symbol = 1 << 6,
    BigInt = 1 << 7,
    Object = 1 << 8,
}
