/*
 * Maps small integer codes to display names and stores a uint value that can be read, cloned or
 * set from other values. Each label table holds a static dictionary whose names are fetched from
 * StringTable once, when the type is initialized. UIntValue keeps a single uint field, which is
 * zero until it is set. It accepts boxed objects through SetBoxedValue or other ValueBase
 * instances through AssignFrom, narrowing each source to uint. EmptyArray supplies one shared
 * zero-length array per element type.
 */
#pragma warning disable
using System;
using System.Collections.Generic;

// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantExplicitArrayCreation
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable RedundantCast
// ReSharper disable RedundantBoolCompare
internal sealed class CodeLabelTable2 : EnumValueInterpreter<int>
{
    /// <summary>
    /// Codes 1 to 5, 7 and 8 are mapped; 6 has no entry.
    /// </summary>
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 1, StringTable.GetTagName(-510358863) },
        { 2, StringTable.GetTagName(-510364197) },
        { 3, StringTable.GetTagName(-510364230) },
        { 4, StringTable.GetTagName(-510364263) },
        { 5, StringTable.GetTagName(-510364290) },
        { 7, StringTable.GetTagName(-510364381) },
        { 8, StringTable.GetTagName(-510364364) },
    };
}

internal sealed class UIntValue : ValueBase
{
    /// <summary>
    /// Zero until SetValue, SetBoxedValue or AssignFrom writes it.
    /// </summary>
    private uint storedValue;

    public uint GetValue()
    {
        var @value = this.storedValue;
        return @value;
    }

    public void SetValue(uint value)
    {
        this.storedValue = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetBoxedValue()
    {
        object boxed = default(object);
        boxed = ((object)this.GetValue());
        return boxed;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetBoxedValue(object boxedValue)
    {
        // Common numeric types use explicit casts, so without overflow checking -1 becomes
        // 4294967295, a long of 4294967296 becomes 0 and 3.9f truncates to 3. Any other type goes
        // to Convert.ToUInt32, which turns null into 0 and throws for values or strings it cannot
        // convert.
        if (boxedValue is short shortValue) this.SetValue((uint)shortValue);
        else if (boxedValue is int intValue) this.SetValue((uint)intValue);
        else if (boxedValue is long longValue) this.SetValue((uint)longValue);
        else if (boxedValue is ulong ulongValue) this.SetValue((uint)ulongValue);
        else if (boxedValue is float floatValue) this.SetValue((uint)floatValue);
        else if (boxedValue is double doubleValue) this.SetValue((uint)doubleValue);
        else this.SetValue(Convert.ToUInt32(boxedValue));
    }

    /// <summary>
    /// Copies both the stored number and the declared kind, so the clone keeps its kind
    /// independently of the original.
    /// </summary>
    public override ValueBase Clone()
    {
        var copy = new UIntValue();
        copy.SetValue(this.storedValue);
        copy.SetKind(this.GetDeclaredKind());
        return copy;
    }

    public override ValueBase AssignFrom(ValueBase source)
    {
        // The declared kind is copied before the switch, so it is already replaced when an unknown
        // kind throws below.
        this.SetKind(source.GetDeclaredKind());
        // Dispatches on the source's runtime kind and casts it to the matching holder; a holder
        // whose type does not match its reported kind would throw InvalidCastException.
        switch (source.GetKind())
        {
            case ValueKind.Byte:
                this.SetValue((uint)Convert.ToByte(((ByteValue)source).GetValue()));
                break;
            case ValueKind.ByteVariant:
                this.SetValue((uint)((ByteVariant)source).GetValue());
                break;
            case ValueKind.Char:
                this.SetValue((uint)((CharHolder)source).GetValue());
                break;
            case ValueKind.Int:
                this.SetValue((uint)((IntValue)source).GetValue());
                break;
            case ValueKind.SByte:
                this.SetValue((uint)((SByteWrapper)source).GetSByte());
                break;
            case ValueKind.Float:
                this.SetValue((uint)((FloatHolder)source).GetValue());
                break;
            case ValueKind.UInt:
                this.SetValue(((UIntValue)source).GetValue());
                break;
            case ValueKind.Int64:
                this.SetValue((uint)((Int64Holder)source).GetValue());
                break;
            case ValueKind.UInt64:
                this.SetValue((uint)((UnsignedLongValue)source).GetValue());
                break;
            case ValueKind.EnumDefault:
                // Boxing lets Convert handle whatever underlying value the enum holder returns.
                this.SetValue(Convert.ToUInt32((object)((EnumDefaultHolder)source).GetValue()));
                break;
            case ValueKind.Object:
                this.SetValue(Convert.ToUInt32(((ObjectHolder)source).GetValue()));
                break;
            case ValueKind.IntPtr:
                this.SetValue((uint)(int)(IntPtr)((HandleHolder)source).Handle());
                break;
            case ValueKind.UIntPtr:
                this.SetValue((uint)(UIntPtr)((PointerSizedValue)source).GetPointerValue());
                break;
            case ValueKind.Decimal:
                this.SetValue((uint)((DecimalValue)source).GetValue());
                break;
            case ValueKind.Boolean:
                // Convert.ToUInt32 maps true to 1 and false to 0.
                this.SetValue(Convert.ToUInt32(((BooleanValue)source).GetValue()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        // Returns this instance rather than a copy, so calls can be chained on the target.
        return this;
    }
}

/// <summary>
/// Three labels for codes 0 to 2.
/// </summary>
internal sealed class StatusLabelTable2 : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310068) },
        { 1, StringTable.GetTagName(-510322585) },
        { 2, StringTable.GetTagName(-510322572) },
    };
}

/// <summary>
/// Two labels, for codes 0 and 1.
/// </summary>
internal sealed class ModeLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510308464) },
        { 1, StringTable.GetTagName(-510332541) },
    };
}

/// <summary>
/// Five labels for codes 0 to 4.
/// </summary>
internal sealed class KindLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510342030) },
        { 1, StringTable.GetTagName(-510342074) },
        { 2, StringTable.GetTagName(-510342054) },
        { 3, StringTable.GetTagName(-510342098) },
        { 4, StringTable.GetTagName(-510342142) },
    };
}

internal static class EmptyArray<T>
{
    /// <summary>
    /// One shared zero-length instance per T, created once per type, so callers need not allocate a
    /// new empty array.
    /// </summary>
    public static readonly T[] Empty = new T[0];
}
