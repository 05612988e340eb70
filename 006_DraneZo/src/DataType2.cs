/// <summary>
/// Members are implicit from zero in the listed order, so inserting or reordering one changes
/// stored values.
/// </summary>
internal enum DataType2
{
    ATTR_UBYTE,
    ATTR_UINT16,
    EMBEDDED_DATA,
    EMBEDDED_DATA_BYTE,
    REAL32,
    REAL32_ARRAY,
    REAL32_BOX,
    REAL32_XY,
    SBYTE,
    SINT16,
    SINT16_ARRAY,
    SINT16_BOX,
    SINT16_XY,
    SINT32,
    SINT32_ARRAY,
    SINT32_BOX,
    SINT32_XY,
    UBYTE,
    UBYTE_ARRAY,
    UBYTE_BOX,
    UBYTE_XY,
    UINT16,
    UINT16_ARRAY,
    UINT16_BOX,
    UINT16_XY,
    UINT32,
    UINT32_ARRAY,
    UINT32_BOX,
    UINT32_XY
}
