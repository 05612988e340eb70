using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Audio;

/// <summary>
/// Defines value interpreter for Enum to string and vice versa.
/// </summary>
/// <typeparam name="T">Enum type.</typeparam>
internal sealed class EnumValueInterpreter3<T> : ValueInterpreter, IEnumValueInterpreter where T : struct
{
    /// <summary>
    /// This is the caller's dictionary, not a copy. Later edits change forward lookups but not the
    /// reverse map built once below.
    /// </summary>
    private readonly Dictionary<T, string> valueToString;
    private readonly Dictionary<string, T> stringToValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumValueInterpreter3{T}"/> class.
    /// </summary>
    /// <param name="valueToString">Mapping from Enum to string values.</param>
    internal EnumValueInterpreter3(Dictionary<T, string> valueToString)
    {
        this.valueToString = valueToString;
        this.stringToValue = new Dictionary<string, T>();
        foreach (KeyValuePair<T, string> entry in valueToString)
        {
            // Duplicate string values throw ArgumentException, and a null string value throws
            // ArgumentNullException, so the mapping must be one-to-one.
            try { stringToValue.Add(entry.Value, entry.Key); }
            catch (Exception e) { throw e; }
        }
    }

    /// <summary>
    /// Gets interpreted to string type of MetadataPropertyValue.
    /// </summary>
    public override MetadataPropertyType InterpretedValueType => MetadataPropertyType.String;

    /// <summary>
    /// Into string conversion.
    /// </summary>
    /// <param name="value">MetadataPropertyValue to be interpreted.</param>
    /// <returns>Converted MetadataPropertyValue.</returns>
    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        if (value.RawValue is T)
        {
            T enumValue = (T)value.RawValue;
            if (this.valueToString.ContainsKey(enumValue))
            {
                return new PropertyValue(this.valueToString[enumValue]);
            }
        }

        // A value of another type, or an enum member with no mapping, yields null.
        return null;
    }

    /// <summary>
    /// From string conversion.
    /// </summary>
    /// <param name="value">String MetadataPropertyValue to be converted.</param>
    /// <returns>Converted MetadataPropertyValue.</returns>
    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        // The null check comes first because a null key would make ContainsKey throw. The lookup
        // is case-sensitive.
        if (value.Type == MetadataPropertyType.String
            && !value.IsNullValue()
            && this.stringToValue.ContainsKey((string)value.RawValue))
        {
            return PropertyValue.FromObject(this.stringToValue[(string)value.RawValue]);
        }

        return null;
    }
}
