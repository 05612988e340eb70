/*
 * Wraps a System.Enum as a ValueWrapper with type code 13, so values from other wrappers can be
 * turned into the held enum's type. Merge reads the source's type code, casts the source to the
 * matching wrapper and converts its number into the current enum type; SetValue2 does the same
 * from text.
 */
using System;

internal sealed class EnumPropertyValue : ValueWrapper
{
    private System.Enum enumValue;

    /// <summary>
    /// Leaves enumValue null; Merge and SetValue2 need a value set first, since they take the
    /// target enum type from it.
    /// </summary>
    public EnumPropertyValue()
        : base(13)
    {
    }

    public EnumPropertyValue(System.Enum value)
        : this()
    {
        // A null argument falls back to EnumHolder.Value, a private enum member with value 0.
        this.enumValue = value ?? EnumHolder.Value;
    }

    public System.Enum GetEnumValue()
    {
        return enumValue;
    }

    public void SetEnumValue(System.Enum value)
    {
        if (value == null)
            throw new ArgumentException();
        enumValue = value;
    }

    public override object GetValue5()
    {
        return GetEnumValue();
    }

    public override void SetValue2(object value)
    {
        // Enum.Parse accepts a member name or a numeric string for the held enum's type, e.g. "3"
        // gives value 3 even with no member named for it; other text throws ArgumentException.
        SetEnumValue((System.Enum)System.Enum.Parse(GetEnumValue().GetType(), value.ToString()));
    }

    public override ValueWrapper Merge(ValueWrapper from)
    {
        // The value type is copied before the switch, so it has already changed when an unknown
        // type code throws.
        this.SetValueType(from.GetValueType());
        var typeBase = from.GetTypeCode();
        switch (typeBase)
        {
            case 13:
                var thisType = enumValue.GetType();
                var enumeration = ((EnumPropertyValue)from).GetEnumValue();
                // An enum of another type is converted by its underlying number, not by its member
                // name.
                if (enumeration.GetType() == thisType)
                    SetEnumValue(enumeration);
                else
                    SetEnumValue((System.Enum)System.Enum.ToObject(thisType, enumeration));
                break;
            case 25:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((ShortValue)from).Value()));
                break;
            case 1:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((IntValue)from).GetValue2()));
                break;
            case 26:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((LongValue)from).GetLongValue()));
                break;
            case 17:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((UShortValue)from).GetValue3()));
                break;
            case 23:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((UnsignedValue)from).GetValue4()));
                break;
            case 9:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((ULongValue)from).GetUnsignedValue()));
                break;
            case 3:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((SByteValue)from).Value()));
                break;
            case 10:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((ByteValue)from).GetByteValue()));
                break;
            case 8:
                SetEnumValue((System.Enum)System.Enum.ToObject(enumValue.GetType(), ((ObjectValue)from).GetStoredValue()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    public override ValueWrapper Clone()
    {
        var enumType = new EnumPropertyValue(this.enumValue);
        enumType.SetValueType(GetValueType());
        return enumType;
    }

    private enum EnumHolder
    {
        Value = 0,
    }
}
