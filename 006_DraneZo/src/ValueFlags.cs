/*
 * Bit flags that classify script values; each member from Undefined to Array occupies one bit, and
 * Empty (0) sets none.
 */
using System;
using System.Security;
using System.Security.Cryptography;

[Flags]
internal enum ValueFlags : int {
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
    /// 252 = Boolean|String|Number|Integer|Symbol|BigInt (4+8+16+32+64+128); Undefined and Null are
    /// not included.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// 31744 = 1024+2048+4096+8192+16384, the bits from ObjectEnvironmentRecord through Array.
    /// </summary>
    InternalFlags = 31744,
}
