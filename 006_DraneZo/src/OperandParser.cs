/*
 * Converts typed operand values to and from their text form, delegating every token-level read and
 * write to a core serializer passed in, or to ObjectCodec.Instance through Default. Writing
 * dispatches on the value's kind; arrays and dictionaries recurse through WriteValue and put a
 * space between tokens only when the core serializer says the previous output needs one. Reading
 * peeks the next token's type, recurses for nested arrays and dictionaries, and skips comments.
 * Each container's opening call is paired with a closing call in a finally block, so the closing
 * call also runs when writing or reading fails partway.
 */
using System.Collections.Generic;

/// <summary>
/// Operand value serializer. Writes operand values into a stream and reads them back.
/// </summary>
internal sealed class OperandParser : IDocumentWriter2
{
    private readonly IDocumentOperations _coreSerializer;

    internal OperandParser(IDocumentOperations coreSerializer)
    {
        _coreSerializer = coreSerializer;
    }

    internal static readonly IDocumentWriter2 Default = new OperandParser(ObjectCodec.Instance);

    public void WriteValue(IBinaryStream stream, OperandValue value, INodeContainer container)
    {
        // Kinds not listed write nothing.
        switch (value.Kind)
        {
            case DashElementKind.Array:
                OperandValue[] array = value.GetArray();
                WriteArray(stream, array, container);
                return;
            case DashElementKind.Boolean:
                _coreSerializer.WriteBoolean(stream, value.GetBoolean());
                return;
            case DashElementKind.Dictionary:
                Dictionary<string, OperandValue> dictionary = value.GetDictionary();
                WriteObject(stream, dictionary, container);
                return;
            case DashElementKind.Integer:
                // Integers are widened to long so they use the same CountAbove overload as
                // WriteInteger.
                _coreSerializer.CountAbove(stream, (long)value.GetInteger());
                return;
            case DashElementKind.Name:
                _coreSerializer.CountNamed(stream, value.GetName());
                return;
            case DashElementKind.Null:
                _coreSerializer.CountAll(stream);
                return;
            case DashElementKind.Real:
                _coreSerializer.CountAbove(stream, value.GetReal());
                return;
            case DashElementKind.String:
                WriteFormattedValue(stream, value.GetString(), container);
                return;
            default:
                return;
        }
    }

    public void WriteArray(IBinaryStream stream, OperandValue[] array, INodeContainer container)
    {
        try
        {
            // The opening call comes before the try body's loop, and Prepare in the finally block
            // always follows it, even when an element throws.
            _coreSerializer.GetLength(stream);
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    OperandValue item = array[i];
                    // A separator is needed only when Compare reports that this item's type cannot
                    // directly follow the last type and character already written, for example two
                    // numbers in a row.
                    if (_coreSerializer.Compare(GetObjectType(item), stream.GetOwner().GetLastType(), stream.GetOwner().GetLastCharacter()))
                    {
                        stream.WriteChar(' ');
                    }

                    WriteValue(stream, item, container);
                }
            }
        }
        finally
        {
            _coreSerializer.Prepare(stream);
        }
    }

    public void WriteBoolean(IBinaryStream stream, bool value)
    {
        _coreSerializer.WriteBoolean(stream, value);
    }

    public void WriteObject(IBinaryStream stream, Dictionary<string, OperandValue> dictionary, INodeContainer container)
    {
        try
        {
            // GetSize opens the dictionary and Complete in the finally block always closes it.
            _coreSerializer.GetSize(stream);
            if (dictionary != null)
            {
                foreach (string key in dictionary.Keys)
                {
                    // Each key is written as a name, so the following value is compared against
                    // Name as the last type instead of asking the stream owner.
                    _coreSerializer.CountNamed(stream, key);
                    if (_coreSerializer.Compare(GetObjectType(dictionary[key]), PdfObjectType.Name, stream.GetOwner().GetLastCharacter()))
                    {
                        stream.WriteChar(' ');
                    }

                    WriteValue(stream, dictionary[key], container);
                }
            }
        }
        finally
        {
            _coreSerializer.Complete(stream);
        }
    }

    public void WriteInteger(IBinaryStream stream, int value)
    {
        _coreSerializer.CountAbove(stream, (long)value);
    }

    public void WriteString(IBinaryStream stream, string value)
    {
        _coreSerializer.CountNamed(stream, value);
    }

    public void WriteNull(IBinaryStream stream)
    {
        _coreSerializer.CountAll(stream);
    }

    public void WriteDouble(IBinaryStream stream, double value)
    {
        _coreSerializer.CountAbove(stream, value);
    }

    public void WriteFormattedValue(IBinaryStream stream, TextRunInfo value, INodeContainer container)
    {
        // Security options from the container are passed on only when NodeWalker.IsSatisfied
        // accepts the stream's owner; otherwise null is passed.
        ISecurityOptions security = NodeWalker.IsSatisfied(stream.GetOwner()) ? container.GetSecurity() : null;
        // Start and Length let the core serializer write only part of value.Text.
        _coreSerializer.CountWithOptions(stream, value.Text, value.IsHex, false, security, value.Start, value.Length);
    }

    public OperandValue? ReadValue(ITextReader reader)
    {
        // The loop repeats only after a comment, which is consumed along with the whitespace after
        // it; every other token type returns on the first pass.
        while (true)
        {
            PdfObjectType valueType = reader.PeekToken().GetObjectType();
            switch (valueType)
            {
                case PdfObjectType.Boolean:
                    return new OperandValue(_coreSerializer.IsValid(reader));
                case PdfObjectType.Array:
                    return ReadArray(reader);
                case PdfObjectType.Dictionary:
                    return ReadDictionary(reader);
                case PdfObjectType.Number:
                    // A number without a fractional part becomes an integer value; for example 3.0
                    // gives the integer 3, while 3.5 stays a real.
                    double? number = _coreSerializer.GetScale(reader);
                    if (number.HasValue)
                    {
                        return PdfUtilities.IsNonInteger(number.Value) ? new OperandValue(number.Value) : new OperandValue((int)number.Value);
                    }

                    // A number token that yields no value reads as the default OperandValue, the
                    // same as an explicit null.
                    return new OperandValue?(default(OperandValue));
                case PdfObjectType.Null:
                    // The null token is consumed so the reader moves past it before the default
                    // value is returned.
                    _coreSerializer.Remove(reader);
                    return new OperandValue?(default(OperandValue));
                case PdfObjectType.String:
                    string raw = _coreSerializer.GetFormat(reader);
                    string text = string.Empty;
                    bool isHex = false;
                    string rest;
                    // The raw token is split into decoded text and a hex flag; the remainder in
                    // rest is not used.
                    _coreSerializer.Decode(raw, ref text, out rest, ref isHex);
                    return new OperandValue(new TextRunInfo(text, isHex, null, null, null));
                case PdfObjectType.Name:
                    return new OperandValue(_coreSerializer.GetText(reader));
                case PdfObjectType.Comment:
                    _coreSerializer.GetTitle(reader);
                    reader.SkipWhitespace();
                    break;
                default:
                    // Unknown or absent tokens give null, which callers treat as "no value" rather
                    // than an error.
                    return null;
            }
        }
    }

    private OperandValue? ReadArray(ITextReader reader)
    {
        try
        {
            List<OperandValue> list = new List<OperandValue>();
            _coreSerializer.Select(reader);
            reader.SkipWhitespace();
            bool finished = false;
            while (!finished)
            {
                PdfObjectType itemType = reader.PeekToken().GetObjectType();
                // When no token is recognised, nothing is read for this item and the position is
                // advanced below, unless the array closes here.
                if (itemType != PdfObjectType.None)
                {
                    OperandValue? item = ReadValue(reader);
                    // Items that yield no value are dropped, so the array can come out shorter
                    // than the text it was read from.
                    if (item.HasValue)
                    {
                        list.Add(item.Value);
                    }
                }

                reader.SkipWhitespace();
                finished = reader.ReadCharOrEnd() == ']';
                if (itemType == PdfObjectType.None && !finished)
                {
                    reader.Advance();
                }
            }

            return new OperandValue(list.ToArray());
        }
        finally
        {
            _coreSerializer.Lock(reader);
        }
    }

    private OperandValue? ReadDictionary(ITextReader reader)
    {
        try
        {
            Dictionary<string, OperandValue> dictionary = new Dictionary<string, OperandValue>();
            // Reading continues while the next token has a known type; the first unrecognised
            // token ends the dictionary.
            _coreSerializer.Unlock(reader);
            while (reader.PeekToken().GetObjectType() != PdfObjectType.None)
            {
                string key = _coreSerializer.GetText(reader);
                reader.SkipWhitespace();
                OperandValue? item = ReadValue(reader);
                // On duplicate keys the first value read is kept and later ones are discarded;
                // keys whose value reads as null are skipped.
                if (item.HasValue && !dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, item.Value);
                }

                reader.SkipWhitespace();
            }

            return new OperandValue(dictionary);
        }
        finally
        {
            _coreSerializer.Show(reader);
        }
    }

    /// <summary>
    /// Integer and Real both map to Number, so the spacing check treats them alike; unknown kinds
    /// map to None.
    /// </summary>
    private static PdfObjectType GetObjectType(OperandValue value)
    {
        switch (value.Kind)
        {
            case DashElementKind.Array:
                return PdfObjectType.Array;
            case DashElementKind.Boolean:
                return PdfObjectType.Boolean;
            case DashElementKind.Dictionary:
                return PdfObjectType.Dictionary;
            case DashElementKind.Integer:
            case DashElementKind.Real:
                return PdfObjectType.Number;
            case DashElementKind.Name:
                return PdfObjectType.Name;
            case DashElementKind.Null:
                return PdfObjectType.Null;
            case DashElementKind.String:
                return PdfObjectType.String;
            default:
                return PdfObjectType.None;
        }
    }
}
