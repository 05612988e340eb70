/*
 * Bit flags describing kinds of script values, plus combined masks for primitives and internal
 * markers.
 */
using System;
[Flags]
internal enum JsValueFlags
{
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 0x10,
    Integer = 0x20,
    Symbol = 0x40,
    BigInt = 0x80,
    Object = 0x100,
    ObjectEnvironmentRecord = 0x200,
    RequiresCloning = 0x400,
    Module = 0x800,
    /// <summary>
    /// 252 is Boolean, String, Number, Integer, Symbol and BigInt together (4+8+16+32+64+128), so
    /// Undefined and Null fall outside this mask.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// 0x600 is ObjectEnvironmentRecord (0x200) combined with RequiresCloning (0x400).
    /// </summary>
    InternalFlags = 0x600
}
