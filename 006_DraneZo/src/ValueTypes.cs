/*
 * Bit flags for value kinds, combinable with bitwise OR.
 */
using System;

[Flags]
internal enum ValueTypes
{
    Empty = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 0x10,
    Integer = 0x20,
    Symbol = 0x40,
    BigInt = 0x80,
    Object = 0x100,
    PrivateName = 0x200,
    ObjectEnvironmentRecord = 0x400,
    RequiresCloning = 0x800,
    Module = 0x1000,
    PlainObject = 0x2000,
    Array = 0x4000,
    /// <summary>
    /// 252 is 0xFC, Boolean through BigInt, leaving out Undefined and Null.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// 0x7C00 covers ObjectEnvironmentRecord through Array.
    /// </summary>
    InternalFlags = 0x7C00,
}
