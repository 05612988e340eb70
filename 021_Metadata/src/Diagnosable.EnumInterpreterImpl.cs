/*
 * Interprets array-typed metadata property values. It reports the scalar element type of the
 * described array property, turns an integer array into a status label, and wraps a single scalar
 * value into a one-element array. The label comes from a fixed static table keyed by one element
 * of the array, and both conversions return null when they do not apply.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

internal sealed class ArrayValueInterpreter3 : ValueInterpreterBase, IEnumValueInterpreter
{
    #region fields

    /// <summary>
    /// Fixed labels keyed by status code; a code not listed here gives no label in GetLabel.
    /// </summary>
    private static readonly Dictionary<int, string> ValueRange = new Dictionary<int, string>
    {
        { 0, "Success" },
        { 8, "Data item does not exist" },
        { 65535, "Another error occurred" }
    };

    #endregion

    #region IEnumValueInterpreter Members

    /// <inheritdoc/>
    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            // Without a property descriptor the element type cannot be known, so the result falls
            // through to Empty.
            if (GetPropertyDescriptor() != null)
            {
                switch (GetPropertyDescriptor().Type)
                {
                    // Byte arrays have no scalar counterpart here, so they end as Empty, as does
                    // any type not listed.
                    case MetadataPropertyType.ByteArray:
                        break;
                    case MetadataPropertyType.LongArray:
                        return MetadataPropertyType.Long;
                    case MetadataPropertyType.IntegerArray:
                        return MetadataPropertyType.Integer;
                    case MetadataPropertyType.DoubleArray:
                        return MetadataPropertyType.Double;
                    case MetadataPropertyType.StringArray:
                        return MetadataPropertyType.String;
                }
            }
            return MetadataPropertyType.Empty;
        }
    }

    #endregion

    internal override PropertyValue GetLabel(PropertyValue val)
    {
        if (HasValue(val.RawValue) && val.Type == MetadataPropertyType.IntegerArray)
        {
            // Only element 4 of the integer array is read, so the array must hold at least five
            // items; a listed code at that position yields its label, and any other code yields
            // null.
            if (ValueRange.ContainsKey(((int[])val.RawValue)[4]))
            {
                return new PropertyValue(ValueRange[((int[])val.RawValue)[4]]);
            }
        }
        return null;
    }

    internal override PropertyValue ToArrayValue(PropertyValue val)
    {
        switch (val.Type)
        {
            case MetadataPropertyType.Long:
                return new PropertyValue(new long[] { (long)val.RawValue });
            case MetadataPropertyType.Integer:
                return new PropertyValue(new int[] { (int)val.RawValue });
            case MetadataPropertyType.Double:
                return new PropertyValue(new double[] { (double)val.RawValue });
            case MetadataPropertyType.String:
                return new PropertyValue(new string[] { (string)val.RawValue });

            // These scalar kinds, like any type not listed, are not wrapped and give null.
            case MetadataPropertyType.Boolean:
            case MetadataPropertyType.DateTime:
            case MetadataPropertyType.TimeSpan:
                break;
        }
        return null;
    }

    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}
