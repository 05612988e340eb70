/*
 * Turns a bit mask, held in the first element of an int array, into the descriptions of its set
 * bits joined by a separator tag. UninterpretValue goes the other way, wrapping a single value
 * back into a one-element array. InterpretedValueType reports the element type that matches the
 * descriptor's array type.
 */
using GalnoRas.Metadata.Common;

internal sealed class FlagsValueInterpreter2 : ValueInterpreterBase, IEnumValueInterpreter
{
    private static readonly System.Collections.Generic.Dictionary<int, string> Descriptions = new System.Collections.Generic.Dictionary<int, string>
    {
        {-1, StringTable.GetTagName(-510316189)},
        {0, StringTable.GetTagName(-510309957)},
        {1, StringTable.GetTagName(-510316178)},
        {2, StringTable.GetTagName(-510316172)},
        {3, StringTable.GetTagName(-510316224)},
        {4, StringTable.GetTagName(-510316212)},
        {7, StringTable.GetTagName(-510316250)},
        {11, StringTable.GetTagName(-510316286)},
        {13, StringTable.GetTagName(-510316265)},
        {14, StringTable.GetTagName(-510316320)}
    };

    /// <summary>
    /// Gets the type of the interpreted value.
    /// </summary>
    public override MetadataPropertyType InterpretedValueType
    {
        // The LongArray, IntegerArray, DoubleArray and StringArray descriptors map to their
        // element types, while ByteArray, any other type or a missing descriptor yield Empty.
        get
        {
            if (GetPropertyDescriptor() != null)
            {
                switch (GetPropertyDescriptor().Type)
                {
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

    /// <summary>
    /// Interprets raw value.
    /// </summary>
    /// <param name="value">PropertyValue</param>
    /// <returns>PropertyValue</returns>
    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        if (IsRawValueOfSupportedType(value.RawValue))
        {
            // Only element 0 of the raw array is read; any later elements are ignored.
            var n = ((int[]) value.RawValue)[0];
            // A zero mask has no set bits, so it returns the entry stored under key -1 instead of
            // building an empty list.
            if (n == 0)
                return new PropertyValue(Descriptions[-1]);
            char[] bin = System.Convert.ToString(n, 2).ToCharArray();
            // binReverse refers to the same array as bin, so the reversal also reverses bin. bins
            // then holds the bits lowest first, with level equal to the bit index.
            char[] binReverse = bin;
            System.Array.Reverse(binReverse);
            var bins = new string(bin);
            var level = 0;
            var result = string.Empty;
            // For n = 6, the binary text "110" becomes "011", so levels 1 and 2 append
            // Descriptions[1] and Descriptions[2], each followed by the separator tag.
            foreach (var c in bins)
            {
                if (c == '1')
                {
                    result = result + Descriptions[level] + StringTable.GetTagName(-510265853);
                }

                level++;
            }

            // Drops the last two characters, which come after the final appended description.
            result = result.Remove(result.Length - 2);
            return new PropertyValue(result);
        }

        return null;
    }

    /// <summary>
    /// Converts a single value back to its raw array form.
    /// </summary>
    /// <param name="value">PropertyValue</param>
    /// <returns>PropertyValue</returns>
    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        // Wraps a Long, Integer, Double or String value in a one-element array of that type; any
        // other type returns null.
        switch (value.Type)
        {
            case MetadataPropertyType.Long:
                return new PropertyValue(new[] {(long) value.RawValue});
            case MetadataPropertyType.Integer:
                return new PropertyValue(new[] {(int) value.RawValue});
            case MetadataPropertyType.Double:
                return new PropertyValue(new[] {(double) value.RawValue});
            case MetadataPropertyType.String:
                return new PropertyValue(new[] {(string) value.RawValue});
            default:
                return null;
        }
    }
}
