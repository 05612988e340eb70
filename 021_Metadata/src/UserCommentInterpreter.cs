using System;
using System.Collections.Generic;
using System.Text;
using GalnoRas.Metadata.Common;

/// <summary>
/// Converts a comment value into a string, choosing the encoding from its leading bytes.
/// </summary>
internal sealed class UserCommentInterpreter : ValueInterpreter
{
    /// <summary>
    /// Keys are the character-code prefixes. An unmatched prefix falls back to the Unicode entry.
    /// </summary>
    private readonly Dictionary<string, Encoding> _fileEncodings = new Dictionary<string, Encoding>()
                                                                    {
                                                                        {"\x1b%G", Encoding.ASCII},
                                                                        {"\x1b.A", Encoding.GetEncoding("iso-8859-1")},
                                                                        {"\x1b.  ", Encoding.Unicode}
                                                                    };

    /// <summary>
    /// Initializes new instance of the <see cref="UserCommentInterpreter"/> class.
    /// </summary>
    public UserCommentInterpreter()
    {
    }

    /// <summary>
    /// Get a data type of a metadata property.
    /// </summary>
    public override MetadataPropertyType InterpretedValueType
    {
        get { return MetadataPropertyType.String; }
    }

    /// <summary>
    /// Only byte arrays are decoded. Any other value type returns null.
    /// </summary>
    internal override PropertyValue InterpretValue(PropertyValue rawValue)
    {
        if (rawValue.Type == MetadataPropertyType.ByteArray)
        {
            var rawBytes = (byte[]) rawValue.RawValue;

            // check if a leading character code is present
            if (rawBytes.Length >= 8)
            {
                // determine escape sequence
                var esc = Encoding.ASCII.GetString(rawBytes, 0, 8);

                // get encoding and decode, then exclude escape bytes
                Encoding enc = _fileEncodings["\x1b.  "];
                foreach (var pair in _fileEncodings)
                    if (esc.StartsWith(pair.Key, StringComparison.Ordinal))
                        enc = pair.Value;

                // The 8 code bytes are always skipped, even when the prefix is unknown. For
                // example, 20 bytes decode as 12 bytes of text.
                return new PropertyValue(enc.GetString(rawBytes, 8, rawBytes.Length - 8));
            }

            // default
            return new PropertyValue(_fileEncodings["\x1b.  "].GetString((byte[]) rawBytes));
        }

        return null;
    }
}
