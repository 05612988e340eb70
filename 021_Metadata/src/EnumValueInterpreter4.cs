/*
 * Converts between numeric values of an enum type and their member names. The constructor
 * publishes all names as the output range. InterpretValue maps an Integer or Long raw value to its
 * name and returns null when no member has that value. UninterpretValue accepts only a defined
 * name and returns it as an Integer or Long value, chosen by the explicit parse mode when one is
 * given and otherwise by the enum's underlying type.
 */
using GalnoRas.Metadata.Common;
using System;

internal sealed partial class EnumValueInterpreter4 : ValueInterpreter, IEnumValueInterpreter
{
    private readonly Type _enumType;
    private readonly EnumParseMode? _parseMode;
    private IReadOnlyList<string> _outputValueRange;

    internal EnumValueInterpreter4(Type enumType, EnumParseMode? parseMode)
    {
        _enumType = enumType;
        _parseMode = parseMode;
        string[] names = Enum.GetNames(enumType);
        OutputValueRange = new ReadOnlyList<string>((System.Collections.Generic.IEnumerable<string>)names);
    }

    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            return MetadataPropertyType.String;
        }
    }

    public IReadOnlyList<string> OutputValueRange
    {
        get
        {
            return _outputValueRange;
        }
        private set
        {
            _outputValueRange = value;
        }
    }

    internal override PropertyValue InterpretValue(PropertyValue rawValue)
    {
        if (rawValue.Type == MetadataPropertyType.Integer || rawValue.Type == MetadataPropertyType.Long)
        {
            // Enum.GetName returns null for a value with no matching member, so such raw values
            // fall through to return null.
            string name = Enum.GetName(_enumType, rawValue.RawValue);
            if (!string.IsNullOrEmpty(name))
            {
                return new PropertyValue(name);
            }
        }
        return null;
    }

    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        // Enum.IsDefined with a string checks member names case-sensitively, so Enum.Parse below
        // cannot fail on that input.
        if (value.Type == MetadataPropertyType.String && Enum.IsDefined(_enumType, value.RawValue))
        {
            object enumValue = Enum.Parse(_enumType, (string)value.RawValue);
            if (_parseMode.HasValue)
            {
                if (_parseMode.Value == EnumParseMode.Integer)
                {
                    return ToIntegerValue(enumValue);
                }
                // Any parse mode other than Integer produces a Long value.
                return ToLongValue(enumValue);
            }

            // Underlying types up to 32 bits produce an Integer, and 64-bit types produce a Long;
            // an enum based on byte, for example, goes through ToIntegerValue.
            switch (Type.GetTypeCode(Enum.GetUnderlyingType(_enumType)))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                    return ToIntegerValue(enumValue);
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return ToLongValue(enumValue);
            }
        }
        return null;
    }
}
