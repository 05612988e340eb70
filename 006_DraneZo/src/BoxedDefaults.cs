/// <summary>
/// Keeps one boxed instance of each primitive type's zero or false value, plus Decimal and
/// DateTime, and maps a runtime type to the matching instance. Repeated requests for a default
/// therefore return the same boxed object instead of boxing a new one. GetDefaultValue switches on
/// the type code; an enum type falls into its underlying integer case, and the shared zero is then
/// converted into a boxed value of that enum. FormatCode builds a zero-padded index label.
/// </summary>
internal static class BoxedDefaults
{
    public static readonly object FalseValue = false;
    public static readonly object TrueValue = true;
    public static readonly object ZeroInt32 = 0;
    public static readonly object ZeroSByte = (sbyte)0;
    public static readonly object NullChar = '\0';
    public static readonly object ZeroInt16 = (short)0;
    public static readonly object ZeroInt64 = 0L;
    public static readonly object ZeroByte = (byte)0;
    public static readonly object ZeroUInt16 = (ushort)0;
    public static readonly object ZeroUInt32 = 0U;
    public static readonly object ZeroUInt64 = 0UL;
    public static readonly object ZeroSingle = 0F;
    public static readonly object ZeroDouble = 0D;
    public static readonly object ZeroDecimal = 0M;
    public static readonly object DefaultDateTime = (System.DateTime)default;

    /// <summary>
    /// Returns null for any type code without a case here, such as String or Object, and for a null
    /// type, whose code is Empty.
    /// </summary>
    internal static object GetDefaultValue(System.Type type)
    {
        object defaultValue;

        // For an enum, GetTypeCode reports the underlying type, so an enum over int lands in the
        // Int32 case and gets ZeroInt32 before the conversion below.
        switch (System.Type.GetTypeCode(type))
        {
            case System.TypeCode.Boolean:
                defaultValue = FalseValue;
                break;

            case System.TypeCode.SByte:
                defaultValue = ZeroSByte;
                break;

            case System.TypeCode.Byte:
                defaultValue = ZeroByte;
                break;

            case System.TypeCode.Char:
                defaultValue = NullChar;
                break;

            case System.TypeCode.Int16:
                defaultValue = ZeroInt16;
                break;

            case System.TypeCode.Int32:
                defaultValue = ZeroInt32;
                break;

            case System.TypeCode.Int64:
                defaultValue = ZeroInt64;
                break;
            
            case System.TypeCode.UInt16:
                defaultValue = ZeroUInt16;
                break;
            
            case System.TypeCode.UInt32:
                defaultValue = ZeroUInt32;
                break;
            
            case System.TypeCode.UInt64:
                defaultValue = ZeroUInt64;
                break;
            
            case System.TypeCode.Single:
                return ZeroSingle;
            
            case System.TypeCode.Double:
                return ZeroDouble;
            
            case System.TypeCode.DateTime:
                return DefaultDateTime;
            
            case System.TypeCode.Decimal:
                return ZeroDecimal;
            
            default:
                return null;
        }

        if (type.IsEnum)
            defaultValue = System.Enum.ToObject(type, defaultValue);

        return defaultValue;
    }

    /// <summary>
    /// Pads to at least four digits: 7 gives idx__0007, while 12345 gives idx__12345 unchanged.
    /// </summary>
    public static string FormatCode(int idx)
    {
        return "idx__" + idx.ToString().PadLeft(4, '0');
    }
}
