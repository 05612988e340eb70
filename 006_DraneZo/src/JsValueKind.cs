/*
 * Bit flags that classify script values; members can be combined, and two members act as masks
 * grouping related bits.
 */
using System;

[Flags]
internal enum JsValueKind : int
{
    Empty = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Integer = 32,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
    PrivateName = 512,
    ObjectEnvironmentRecord = 1024,
    RequiresCloning = 2048,
    Module = 4096,
    PlainObject = 8192,
    Array = 16384,
    /// <summary>
    /// Primitive is 252, the sum 4+8+16+32+64+128 of the Boolean, String, Number, Integer, Symbol
    /// and BigInt bits, so Undefined and Null lie outside it.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// InternalFlags is 31744, the sum of the bits from ObjectEnvironmentRecord (1024) through
    /// Array (16384).
    /// </summary>
    InternalFlags = 31744,
}
