/// <summary>
/// Numeric enumerations for sample data types, numeric element types, color data kinds,
/// compression, justification and composite modes. Every member has an explicit value, so
/// reordering members keeps their numbers, but renumbering changes anything stored or compared as
/// integers.
/// </summary>
internal enum SampleDataType
{
    ATTR_UBYTE = 0,
    ATTR_UINT16 = 1,
    EMBEDDED_DATA = 2,
    EMBEDDED_DATA_BYTE = 3,
    REAL32 = 4,
    REAL32_ARRAY = 5,
    REAL32_BOX = 6,
    REAL32_XY = 7,
    SBYTE = 8,
    SINT16 = 9,
    SINT16_ARRAY = 10,
    SINT16_BOX = 11,
    SINT16_XY = 12,
    SINT32 = 13,
    SINT32_ARRAY = 14,
    SINT32_BOX = 15,
    SINT32_XY = 16,
    UBYTE = 17,
    UBYTE_ARRAY = 18,
    UBYTE_BOX = 19,
    UBYTE_XY = 20,
    UINT16 = 21,
    UINT16_ARRAY = 22,
    UINT16_BOX = 23,
    UINT16_XY = 24,
    UINT32 = 25,
    UINT32_ARRAY = 26,
    UINT32_BOX = 27,
    UINT32_XY = 28,
}

/// <summary>
/// Byte-backed, so each value fits in one byte; members run 0 through 10 without gaps.
/// </summary>
internal enum NumericType : byte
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

/// <summary>
/// Backed by uint; every constant is below int.MaxValue, so a cast to int keeps the same number.
/// </summary>
internal enum ColorDataKind : uint
{
    XyzData = 1482250784u,
    LabData = 1281450528u,
    LuvData = 1282766368u,
    YCbCrData = 1497588338u,
    YxyData = 1501067552u,
    RgbData = 1380401696u,
    GrayData = 1196573017u,
    HsvData = 1213421088u,
    HlsData = 1212961568u,
    CmykData = 1129142603u,
    CmyData = 1129142560u,
    N2ColorData = 843271250u,
    N3ColorData = 860048466u,
    N4ColorData = 876825682u,
    N5ColorData = 893602898u,
    N6ColorData = 910380114u,
    N7ColorData = 927157330u,
    N8ColorData = 943934546u,
    N9ColorData = 960711762u,
    N10CcolorData = 1094929490u,
    N11ColorData = 1111706706u,
    N12ColorData = 1128483922u,
    N13ColorData = 1145261138u,
    N14ColorData = 1162038354u,
    N15ColorData = 1178815570u,
    NamedData = 1852662636u,
    UnknownData = 1061109567u,
}

internal enum CompressionMode2
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}

/// <summary>
/// Shares the name Left with TextJustification, but Left is 1 here and 0 there. Casting
/// JustifyMode.Left to TextJustification therefore yields Center.
/// </summary>
internal enum JustifyMode
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}

internal enum TextJustification
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
    JustifiedLow = 4,
    Distributed = 5,
    ThaiDistributed = 6,
}

internal enum CompositeMode
{
    Normal = 0,
    Multiply = 1,
    Screen = 2,
    Overlay = 3,
    Darken = 4,
    Lighten = 5,
    Difference = 6,
}
