/*
 * Maps the string values of array-typed properties through a fixed two-entry table, in both
 * directions. InterpretedValueType gives the element type that matches the descriptor's array
 * type. InterpretValue looks a raw string up by key and wraps the value found. UninterpretValue
 * goes the other way: it searches the table's values and returns the matching key.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

/// <summary>
/// Interprets string values through a fixed lookup table.
/// </summary>
internal sealed class ArrayElementInterpreter : ValueInterpreterBase, IEnumValueInterpreter
{
    /// <summary>
    /// Raw values and their interpreted forms.
    /// </summary>
    private static readonly Dictionary<string, string> availableValues = new Dictionary<string, string>
    {
        { StringTable.GetTagName(-510310629), StringTable.GetTagName(-510347525) },
        { StringTable.GetTagName(-510281149), StringTable.GetTagName(-510347584) }
    };

    /// <inheritdoc/>
    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            // A null descriptor, or a type that is not one of the four array types, falls through
            // to Empty. For example, LongArray gives Long and StringArray gives String.
            if (GetPropertyDescriptor() != null)
            {
                switch (GetPropertyDescriptor().Type)
                {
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

    #region Interpretation

    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        if (value.RawValue is string)
        {
            var rawValue = (string)value.RawValue;
            // A string missing from the table gives null; a non-string or null
            // raw value gives null.
            string interpreted;
            if (availableValues.TryGetValue(rawValue, out interpreted))
            {
                return new PropertyValue(interpreted);
            }
        }
        return null;
    }

    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        // This is a linear scan that returns the key of the first entry whose value equals the raw
        // value under object.Equals. A raw value that is not a string never matches, so the method
        // returns null for it.
        foreach (var pair in availableValues)
        {
            if (Equals(pair.Value, value.RawValue))
            {
                return new PropertyValue(pair.Key);
            }
        }
        return null;
    }

    #endregion Interpretation

    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}
