/*
 * Holds a trimmed, non-blank font-family value, writes it as a key/value pair, and compares values
 * case-sensitively.
 */
using System;

internal sealed class NamedReference : INamedValue, IStringSerializable, IEquatable<INamedValue>, IEquatable<NamedReference>
{
    private string _string;

    public NamedReference(string value) => _string = ToValidInternalValue(value);
    public string GetKey() => "font-family";
    public string GetValue() => _string;

    public void SetValue(string value) => _string = ToValidInternalValue(value);

    /// <summary>
    /// The separator from the options is cast through int to char and written right after the colon
    /// and space, before the value.
    /// </summary>
    public string Serialize(ISerializationOptions notes) => string.Format("{0}: {1}{2}", this.GetKey(), (char)(int)notes.GetSeparator(), this.GetValue());
    public void SerializeTo(ISerializationOptions notes, System.IO.TextWriter writer) =>

        writer.Write("{0}: {1}{2}", this.GetKey(), (char)(int)notes.GetSeparator(), this.GetValue());
    private static string ToValidInternalValue(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            throw new ArgumentException(string.Format("{0} cannot be null or empty string", "FontFamily"), "value");
        }

        // Trimming here means " Arial " and "Arial" store and compare the same.
        return value.Trim();
    }

    public bool Equals(NamedReference other)
    {
        // Ordinal comparison, so "arial" and "Arial" differ.
        return (other != null) && (_string.Equals(other._string, StringComparison.Ordinal));
    }

    bool IEquatable<INamedValue>.Equals(INamedValue other)
    {
        return (other is NamedReference) && (this.Equals((NamedReference)other));
    }

    public override bool Equals(object other)
    {
        if (other == null) { return false; }
        // Any argument that is not a NamedReference, including another INamedValue, gives false.
        return (other is NamedReference) && (this.Equals((NamedReference)other));
    }
}
