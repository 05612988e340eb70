/// <summary>
/// Turns a flag bitmask, held as the first element of an int array, into text naming each set bit,
/// and wraps scalar values back into one-element arrays. The type it reports is the element type of
/// the property's array type.
/// </summary>
internal sealed class FlagsValueInterpreter : ValueInterpreterBase, GalnoRas.Metadata.Common.IEnumValueInterpreter {
    /// <summary>
    /// Names keyed by bit position 0 to 3, not by bit value.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> flagNames = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510322155) }, { 1, StringTable.GetTagName(-510322204) }, { 2, StringTable.GetTagName(-510322114) }, { 3, StringTable.GetTagName(-510326650) }};
    public override GalnoRas.Metadata.Common.MetadataPropertyType InterpretedValueType {
        get {
            // Without a descriptor, or for a non-array descriptor type, the reported type is
            // Empty.
            if (GetPropertyDescriptor() != null) {
                switch (GetPropertyDescriptor().Type) {
                default:
                    break;
                case GalnoRas.Metadata.Common.MetadataPropertyType.LongArray:
                    return GalnoRas.Metadata.Common.MetadataPropertyType.Long;
                case GalnoRas.Metadata.Common.MetadataPropertyType.IntegerArray:
                    return GalnoRas.Metadata.Common.MetadataPropertyType.Integer;
                case GalnoRas.Metadata.Common.MetadataPropertyType.DoubleArray:
                    return GalnoRas.Metadata.Common.MetadataPropertyType.Double;
                case GalnoRas.Metadata.Common.MetadataPropertyType.StringArray:
                    return GalnoRas.Metadata.Common.MetadataPropertyType.String;
                }
            }
            return GalnoRas.Metadata.Common.MetadataPropertyType.Empty;
        }
    }
    internal override GalnoRas.Metadata.Common.PropertyValue InterpretValue(GalnoRas.Metadata.Common.PropertyValue value) {
        // Only a raw value accepted by bvm is read; it is then cast to an int array, and any other
        // value yields null.
        if (bvm(value.RawValue)) {
            int flags = ((int[])value.RawValue)[0];
            if (flags == 0) {
                return new GalnoRas.Metadata.Common.PropertyValue(flagNames[-1]);
            }
            // The binary text puts the highest bit first, so reading from the end gives bit
            // positions: 5 becomes "101", naming bits 0 then 2, each followed by a separator.
            string bits = System.Convert.ToString(flags, 2);
            string result = string.Empty;
            for (int bit = 0; bit < bits.Length; bit++) {
                if (bits[bits.Length - 1 - bit] == '1') {
                    result = result + flagNames[bit] + StringTable.GetTagName(-510265853);
                }
            }
            // Drops the last two characters, which follow the final name.
            result = result.Remove(result.Length - 2);
            return new GalnoRas.Metadata.Common.PropertyValue(result);
        }
        return null;
    }
    internal override GalnoRas.Metadata.Common.PropertyValue UninterpretValue(GalnoRas.Metadata.Common.PropertyValue value) {
        // Inverts InterpretedValueType's mapping by wrapping the scalar in a one-element array of
        // its own type; other types give null.
        switch (value.Type) {
        case GalnoRas.Metadata.Common.MetadataPropertyType.Long:
            return new GalnoRas.Metadata.Common.PropertyValue(new long[]{(long)value.RawValue});
        case GalnoRas.Metadata.Common.MetadataPropertyType.Integer:
            return new GalnoRas.Metadata.Common.PropertyValue(new int[]{(int)value.RawValue});
        case GalnoRas.Metadata.Common.MetadataPropertyType.Double:
            return new GalnoRas.Metadata.Common.PropertyValue(new double[]{(double)value.RawValue});
        case GalnoRas.Metadata.Common.MetadataPropertyType.String:
            return new GalnoRas.Metadata.Common.PropertyValue(new string[]{(string)value.RawValue});
        default:
            return null;
        }
    }
}
