/*
 * Exposes six properties of a RecordItem as bindable attributes. Each registration pairs a key
 * from StringTable with a getter that wraps the property through CreateValue. It also gives a
 * setter that converts the incoming value with Convert.ChangeType to the property's type.
 */
using System;

/// <summary>
/// Maps the attributes of a record item to bindable values.
/// </summary>
internal sealed class RecordFieldMapping : BindingBase<RecordItem>
{
    /// <summary>
    /// Gets the readable name of the mapping.
    /// </summary>
    public override string ReadableName
    {
        get { return StringTable.GetString(-74613858); }
    }

    /// <summary>
    /// Gets the readable description of the mapping.
    /// </summary>
    public override string ReadableDescription
    {
        get { return StringTable.GetString(-74625644); }
    }

    /// <summary>
    /// Registers the bindable attributes.
    /// </summary>
    /// <param name="builder">Builder.</param>
    protected override void Configure(BindingContext<RecordItem>.PropertyBuilder builder)
    {
        // For a string target, Convert.ChangeType returns null for a null value. Otherwise it
        // needs an IConvertible value, such as a number, which becomes its text.
        builder.Register(
            StringTable.GetString(-74942509),
            ValueKind.Attribute,
            item => CreateValue(item.Text),
            (item, value) => item.Text = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
        builder.Register(
            StringTable.GetString(-74613882),
            ValueKind.Attribute,
            item => CreateValue(item.Event),
            (item, value) => item.Event = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
        builder.Register(
            StringTable.GetString(-74899569),
            ValueKind.Attribute,
            item => CreateValue(item.Charset),
            (item, value) => item.Charset = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
        // Defer is a bool, so a null value throws instead of converting. A string value is parsed
        // case-insensitively, so "True" and "true" both give true.
        builder.Register(
            StringTable.GetString(-74613838),
            ValueKind.Attribute,
            item => CreateValue(item.Defer),
            (item, value) => item.Defer = (bool)Convert.ChangeType(value.GetValue(), typeof(bool)));
        builder.Register(
            StringTable.GetString(-74895094),
            ValueKind.Attribute,
            item => CreateValue(item.Src),
            (item, value) => item.Src = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
        builder.Register(
            StringTable.GetString(-74876735),
            ValueKind.Attribute,
            item => CreateValue(item.Type),
            (item, value) => item.Type = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
    }
}
