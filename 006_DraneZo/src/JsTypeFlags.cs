/// <summary>
/// Bit flags for JavaScript value kinds, each a distinct power of two, so they combine.
/// </summary>
[System.Flags]
internal enum JsTypeFlags {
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
    /// Primitive is 4+8+16+32+64+128 = 252, and Undefined and Null are left out of it.
    /// </summary>
    Primitive = Boolean | String | Number | Integer | Symbol | BigInt,
    /// <summary>
    /// InternalFlags is 1024+2048+4096+8192+16384 = 31744, the five highest bits.
    /// </summary>
    InternalFlags = ObjectEnvironmentRecord | RequiresCloning | Module | PlainObject | Array
}
