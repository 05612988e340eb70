/*
 * Defines enumerations of value kinds, fit modes, typed array element kinds, compression levels,
 * shading types and CSS units.
 */
using System;

/// <summary>
/// ValueKinds is a flags set, so kinds combine by bitwise or: Undefined | Null gives 3, and None
/// (0) means that no bit is set.
/// </summary>
[Flags]
internal enum ValueKinds : int
{
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
}

internal enum FitMode : int
{
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}

internal enum TypedArrayKind : byte
{
    Int8 = 0,
    Int16 = 1,
    Int32 = 2,
    BigInt64 = 3,
    Float32 = 4,
    Float64 = 5,
    Uint8 = 6,
    Uint8C = 7,
    Uint16 = 8,
    Uint32 = 9,
    BigUint64 = 10,
}

internal enum CompressionLevel : int
{
    None = 0,
    /// <summary>
    /// Several names share a value, such as None and Level0 at 0; Enum.ToString on such a value may
    /// return either name.
    /// </summary>
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

internal enum ShadingType : int
{
    /// <summary>
    /// Members start at 1, so a default ShadingType field holds 0, which names no member.
    /// </summary>
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7,
}

internal enum CssUnit : int
{
    None = 0,
    Percent = 1,
    EM = 2,
    EX = 3,
    PX = 4,
    GD = 5,
    REM = 6,
    VW = 7,
    VH = 8,
    VM = 9,
    CH = 10,
    MM = 11,
    CM = 12,
    IN = 13,
    PT = 14,
    PC = 15,
    DEG = 16,
    GRAD = 17,
    RAD = 18,
    TURN = 19,
    MS = 20,
    S = 21,
    Hz = 22,
    kHz = 23,
}
