/// <summary>
/// Flag values for script value kinds, one bit each, with two combined masks.
/// </summary>
[System.Flags]
internal enum JsValueKind2 : int {
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Integer = 32,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
    ObjectEnvironmentRecord = 512,
    RequiresCloning = 1024,
    Module = 2048,
    /// <summary>
    /// 252 is 4+8+16+32+64+128, the bits of Boolean, String, Number, Integer, Symbol and BigInt.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// 1536 is 512+1024, the bits of ObjectEnvironmentRecord and RequiresCloning.
    /// </summary>
    InternalFlags = 1536,
}
