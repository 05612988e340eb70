/*
 * Maps between a fixed pair of string values in both directions, and reports as its interpreted
 * type the element type of the property descriptor's array type.
 */
using System;
using System.Collections.Generic;

using GalnoRas.Metadata.Common;

internal sealed class TagValueInterpreter : ValueInterpreterBase, IEnumValueInterpreter
{
    #region Constants

    private static readonly Dictionary<string, string> _InterpretationDictionary = new Dictionary<string, string>()
    {
        { StringTable.GetTagName(-510280012), StringTable.GetTagName(-510347493) },
        { StringTable.GetTagName(-510347545), StringTable.GetTagName(-510347537) },
    };

    #endregion

    #region Properties

    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            // A missing descriptor or a non-array type gives Empty.
            switch (GetPropertyDescriptor()?.Type)
            {
                case MetadataPropertyType.LongArray:
                    return MetadataPropertyType.Long;
                case MetadataPropertyType.IntegerArray:
                    return MetadataPropertyType.Integer;
                case MetadataPropertyType.DoubleArray:
                    return MetadataPropertyType.Double;
                case MetadataPropertyType.StringArray:
                    return MetadataPropertyType.String;
                default:
                    return MetadataPropertyType.Empty;
            }
        }
    }

    #endregion

    #region ValueInterpreter

    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        // The cast and the dictionary lookup rely on CanInterpret having accepted the raw value; a
        // string that is not a key would throw here.
        if (CanInterpret(value.RawValue))
        {
            string stringValue = (string)value.RawValue;
            return new PropertyValue(_InterpretationDictionary[stringValue]);
        }
        return null;
    }

    internal override PropertyValue ReverseInterpretValue(PropertyValue value)
    {
        // The reverse lookup scans the values in turn and returns the key of the first equal one,
        // or null when none match.
        foreach (KeyValuePair<string, string> keyValuePair in _InterpretationDictionary)
        {
            // Equals here is object.Equals, so strings compare by content.
            object rawValue = new object[] { value.RawValue }[0];
            if (Equals(keyValuePair.Value, rawValue))
                return new PropertyValue(keyValuePair.Key);
        }
        return null;
    }

    #endregion

    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}
