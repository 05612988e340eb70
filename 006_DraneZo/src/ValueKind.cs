/// <summary>
/// Combinable value-kind bits, with Primitive and InternalFlags as masks over several bits.
/// </summary>
[System.Flags]
internal enum ValueKind : int {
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
    /// Boolean through BigInt: 4+8+16+32+64+128 = 252.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// ObjectEnvironmentRecord through Array: 1024+2048+4096+8192+16384 = 31744.
    /// </summary>
    InternalFlags = 31744,
}
