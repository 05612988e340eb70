using GalnoRas.Metadata.Common;
using System;
using System.Collections.Generic;
#pragma warning disable
/// <summary>
/// The interpreter that maps raw string values through a fixed table.
/// </summary>
/// <seealso cref="ValueInterpreterBase" />
/// <seealso cref="IEnumValueInterpreter" />
internal sealed class EnumInterpreter : ValueInterpreterBase, IEnumValueInterpreter
{
    /// <summary>
    /// The strings collection.
    /// </summary>
    private static readonly Dictionary<string, string> Values = new Dictionary<string, string>
    {
        { StringTable.GetTagName(-510347725), StringTable.GetTagName(-510347717) },
        { StringTable.GetTagName(-510347758), StringTable.GetTagName(-510347750) }
    };

    /// <summary>
    /// Gets the type of the interpreted value.
    /// </summary>
    /// <value>The type of the interpreted value.</value>
    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            // A missing descriptor makes the switch value null, which falls to the default and
            // yields Empty.
            switch (GetPropertyDescriptor()?.Type)
            {
                // Each array type maps to its element type; any non-array type yields Empty.
                case MetadataPropertyType.LongArray: return MetadataPropertyType.Long;
                case MetadataPropertyType.IntegerArray: return MetadataPropertyType.Integer;
                case MetadataPropertyType.DoubleArray: return MetadataPropertyType.Double;
                case MetadataPropertyType.StringArray: return MetadataPropertyType.String;
                default: return MetadataPropertyType.Empty;
            }
        }
    }

    /// <summary>
    /// Returns the interpreted value.
    /// </summary>
    /// <param name="value">The raw Value.</param>
    /// <returns>A value.</returns>
    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        // Indexing assumes bvm accepts only strings that are keys of Values; any other string
        // throws KeyNotFoundException.
        if (bvm(value.RawValue))
        {
            var rawValue = value.RawValue as string;
            return new PropertyValue(Values[rawValue]);
        }
        // A value that bvm rejects has no interpretation, so null is returned.
        return null;
    }

    /// <summary>
    /// Returns the raw value.
    /// </summary>
    /// <param name="value">The interpreted Value.</param>
    /// <returns>A raw value.</returns>
    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        var interpretedValue = value.RawValue;
        // The first entry whose label equals the value wins; a null value or an unknown label ends
        // the loop and returns null.
        foreach (var keyValue in Values)
        {
            if (!object.Equals(keyValue.Value, interpretedValue))
                continue;
            return new PropertyValue(keyValue.Key);
        }
        return null;
    }

    /// <summary>
    /// Gets a list of all the output values that this interpreter can return.
    /// </summary>
    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}
