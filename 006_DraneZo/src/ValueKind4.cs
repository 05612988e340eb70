/*
 * Bit-flag value kinds that combine with bitwise or; Empty is 0, meaning no bit is set.
 */
using System;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
[System.Flags]
internal enum ValueKind4 : int {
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
    /// Union of Boolean, String, Number, Integer, Symbol and BigInt: 4+8+16+32+64+128 = 252, so
    /// Undefined and Null are not included.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// Union of ObjectEnvironmentRecord through Array: 1024+2048+4096+8192+16384 = 31744.
    /// </summary>
    InternalFlags = 31744,
}
