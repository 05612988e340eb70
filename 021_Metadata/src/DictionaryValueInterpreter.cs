using GalnoRas.Metadata.Common;

/// <summary>
/// Interprets string values by a dictionary.
/// </summary>
internal class DictionaryValueInterpreter : ValueInterpreter, IEnumValueInterpreter
{
    /// <summary>
    /// The values.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, string> values;

    /// <summary>
    /// Initializes a new instance of the <see cref="DictionaryValueInterpreter"/> class.
    /// </summary>
    /// <param name="values">The raw values and their interpretations.</param>
    internal DictionaryValueInterpreter(System.Collections.Generic.Dictionary<string, string> values)
    {
        // The dictionary is kept by reference, so later changes by the caller change both lookups.
        this.values = values;
    }

    /// <summary>
    /// Gets the range of output values.
    /// </summary>
    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }

    /// <summary>
    /// Gets the type of the interpreted value.
    /// </summary>
    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            return MetadataPropertyType.String;
        }
    }

    /// <summary>
    /// Interprets a raw value.
    /// </summary>
    /// <param name="value">The raw value.</param>
    /// <returns>The interpreted value, or null.</returns>
    internal override PropertyValue InterpretValue(PropertyValue value)
    {
        if (value.Type == MetadataPropertyType.String)
        {
            string raw = (string)value.RawValue;
            // NUL characters at either end are stripped first, so "AB\0\0" matches a key "AB".
            raw = raw.Trim('\0');
            if (this.values.ContainsKey(raw))
            {
                return new PropertyValue(this.values[raw]);
            }
        }

        // Non-string values and strings with no matching key both give null.
        return null;
    }

    /// <summary>
    /// Converts an interpreted value back to the raw value.
    /// </summary>
    /// <param name="value">The interpreted value.</param>
    /// <returns>The raw value, or null.</returns>
    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        if (value.Type == MetadataPropertyType.String)
        {
            string interpreted = (string)value.RawValue;
            // Reverse lookup is linear; if several keys share a label, the first one in dictionary
            // enumeration order is returned.
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in this.values)
            {
                if (interpreted == pair.Value)
                {
                    return new PropertyValue(pair.Key);
                }
            }
        }

        return null;
    }
}
