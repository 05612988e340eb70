/*
 * Formula value for null with exactly two instances, NullRef and NullTagged, told apart only by
 * reference. Both report a null data type, a null value, empty text, a false status and TypeCode
 * 22.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class NullTypeMarker : ExpressionBase2
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NullTypeMarker NullRef = new NullTypeMarker();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NullTypeMarker NullTagged = new NullTypeMarker();

    private NullTypeMarker()
    {
    }

    public override void AppendTo(StringBuilder builder, FormatOptions options)
    {
    }

    [SpecialName]
    public override byte TypeCode()
    {
        return 22;
    }

    [SpecialName]
    public override ValueKind4 GetDataType()
    {
        return ValueKind4.Null;
    }

    [SpecialName]
    public override object GetValue()
    {
        return null;
    }

    [SpecialName]
    public override bool IsNull()
    {
        return true;
    }

    [SpecialName]
    public override bool IsNullTag()
    {
        // True only for NullTagged.
        return this == NullTagged;
    }

    public override object GetValueFor(EvalContext3 context)
    {
        return null;
    }

    /// <summary>
    /// Uses bits 4 and 8 of mode: neither gives null, both give aiug, bit 4 alone gives aiug only
    /// for NullRef and bit 8 alone only for NullTagged; for example mode 13 masks to 12 and yields
    /// aiug.
    /// </summary>
    public override NumberValue ResolveFlags(EvalContext3 context, ConversionMode mode)
    {
        byte maskedMode = (byte)((int)mode & 12);
        if (maskedMode == 0)
        {
            return null;
        }
        if (maskedMode == 12)
        {
            return NumberValue.aiug;
        }
        if (maskedMode == 4)
        {
            return (this == NullRef) ? NumberValue.aiug : null;
        }
        return (this == NullTagged) ? NumberValue.aiug : null;
    }

    public override StringValue2 GetKindFor(EvalContext3 context)
    {
        return StringValue2.bzhp;
    }

    public override BoolValue GetStatus(EvalContext3 context)
    {
        return BoolValue.FalseInstance;
    }

    public override string FormatValue(FormatOptions options)
    {
        return string.Empty;
    }

    public override string ToString()
    {
        return string.Empty;
    }

    public override bool IsNullCompatible(FormulaValue2 value)
    {
        return value.IsNull();
    }

    /// <summary>
    /// Merging with another null value keeps this instance; any non-null value gives null.
    /// </summary>
    public override FormulaValue2 CombineWith(FormulaValue2 value)
    {
        return value.IsNull() ? this : null;
    }

    public override Token2 GetTypeInfo(EvalContext2 context)
    {
        return EmptyVariant.ngn;
    }

    /// <summary>
    /// Zero only for the same instance and 1 otherwise, so the two markers never compare equal.
    /// </summary>
    public override int CompareTo(object obj)
    {
        return this != obj ? 1 : 0;
    }
}
