/*
 * Bit flags that classify JavaScript values, so one value can carry several flags at once.
 */
using System;

[Flags]
internal enum JsValueFlags
{
    Empty = 0x0000,

    Undefined = 0x0001,

    Null = 0x0002,

    Boolean = 0x0004,

    String = 0x0008,

    Number = 0x0010,

    Integer = 0x0020,

    Symbol = 0x0040,

    BigInt = 0x0080,

    Object = 0x0100,

    PrivateName = 0x0200,

    ObjectEnvironmentRecord = 0x0400,

    RequiresCloning = 0x0800,

    Module = 0x1000,

    PlainObject = 0x2000,

    Array = 0x4000,

    /// <summary>
    /// Primitive combines the six bits from 0x04 to 0x80, giving 0x00FC, and leaves out Undefined
    /// and Null.
    /// </summary>
    Primitive = Boolean | String | Number | Integer | Symbol | BigInt,

    /// <summary>
    /// The mask 0x7C00 is the sum of the bits from ObjectEnvironmentRecord (0x0400) to Array
    /// (0x4000).
    /// </summary>
    InternalFlags = 0x00007C00
}
