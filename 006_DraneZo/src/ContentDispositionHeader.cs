/*
 * Holds a disposition type and a list of name/value parameters, and renders them as a header
 * string. Setting the type always goes through token validation. The filename and name accessors
 * use SetParameter and GetParameter. These choose an encoding by whether the parameter name ends
 * with a fixed suffix: such names get URL-style percent encoding, and other names get wrapping
 * with a base64 word for non-ASCII text. Reading reverses that encoding and falls back to the
 * stored text. The parameter list is created lazily and is shared by the attribute collection,
 * ToString and Equals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class ContentDispositionHeader
{
    /// <summary>
    /// Stays null until a parameter is needed and GetAttributeList creates it, so code reading it
    /// directly has to treat null as an empty list.
    /// </summary>
    private List<NamedValueEntry> parameters;

    private string dispositionType;

    /// <summary>
    /// Copies the type string and gives the copy its own clone of every parameter entry, so
    /// changing one header's values does not touch the other. An empty source list leaves the
    /// copy's list null.
    /// </summary>
    internal ContentDispositionHeader(ContentDispositionHeader source)
    {
        dispositionType = source.dispositionType;
        if (source.parameters != null)
        {
            foreach (NamedValueEntry item in source.parameters)
            {
                GetAttributeList().Add((NamedValueEntry)((ICloneable)item).Clone());
            }
        }
    }

    /// <summary>
    /// ValidateToken rejects a null, empty or non-token type before it is stored.
    /// </summary>
    public ContentDispositionHeader(string dispositionType)
    {
        ValidateToken(dispositionType, StringDecoder2.GetString(1580270343));
        this.dispositionType = dispositionType;
    }

    public string GetDispositionType()
    {
        return dispositionType;
    }

    public void SetDispositionType(string value)
    {
        ValidateToken(value, StringDecoder2.GetString(1580704460));
        dispositionType = value;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so entries added through it appear in ToString and
    /// are found by the name-based accessors.
    /// </summary>
    public ICollection<NamedValueEntry> GetAttributeList()
    {
        if (parameters == null)
        {
            parameters = new List<NamedValueEntry>();
        }
        return parameters;
    }

    public string GetFileName()
    {
        return GetParameter(StringDecoder2.GetString(1580696750));
    }

    public void SetFileName(string value)
    {
        SetParameter(StringDecoder2.GetString(1580696750), value);
    }

    public string GetName()
    {
        return GetParameter(StringDecoder2.GetString(1580437074));
    }

    public void SetName(string value)
    {
        SetParameter(StringDecoder2.GetString(1580437074), value);
    }

    public override string ToString()
    {
        // The builder comes from a shared pool, so its text is copied out before it is handed back
        // for reuse.
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        stringBuilder.Append(dispositionType);
        // Appends the parameters after the type, using ';' as the separator.
        NamedValueEntry.AppendEntries(parameters, ';', true, stringBuilder);
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }

    public override bool Equals(object obj)
    {
        ContentDispositionHeader other = obj as ContentDispositionHeader;
        if (other == null)
        {
            return false;
        }
        // The type and parameter names compare case-insensitively, parameter values exactly;
        // parameters match in any order.
        return string.Equals(dispositionType, other.dispositionType, StringComparison.OrdinalIgnoreCase) && AreEqualParameters(parameters, other.parameters);
    }

    /// <summary>
    /// Compares the lists as multisets: each entry in x must claim a different entry in y that has
    /// not been matched yet, and a null list counts as empty. For x = [a=1, a=1] and y = [a=1,
    /// b=2], the counts match and the first a=1 claims y[0]. The second a=1 then finds nothing
    /// left, so the result is false.
    /// </summary>
    private static bool AreEqualParameters(List<NamedValueEntry> x, List<NamedValueEntry> y)
    {
        int xCount = x == null ? 0 : x.Count;
        int yCount = y == null ? 0 : y.Count;
        if (xCount != yCount)
        {
            return false;
        }
        if (xCount == 0)
        {
            return true;
        }
        bool[] matched = new bool[yCount];
        foreach (NamedValueEntry item in x)
        {
            bool found = false;
            for (int i = 0; i < yCount; i++)
            {
                if (!matched[i] && string.Equals(item.GetName(), y[i].GetName(), StringComparison.OrdinalIgnoreCase) && string.Equals(item.GetValue(), y[i].GetValue(), StringComparison.Ordinal))
                {
                    matched[i] = true;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns how many token characters run from startIndex and puts that text in the out value,
    /// or returns 0 with null when the run is empty.
    /// </summary>
    private static int ReadToken(string input, int startIndex, out string token)
    {
        token = null;
        int length = TokenRules.CountTokenChars(input, startIndex);
        if (length == 0)
        {
            return 0;
        }
        token = input.Substring(startIndex, length);
        return length;
    }

    private static void ValidateToken(string value, string parameterName)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1580270561), parameterName));
        }
        // The value must be a token from its first character to its last; a run that stops early
        // leaves token.Length below value.Length and raises FormatException.
        if (ReadToken(value, 0, out var token) == 0 || token.Length != value.Length)
        {
            throw new FormatException(string.Format(StringDecoder2.GetString(1580270490), value));
        }
    }

    /// <summary>
    /// Names ending in the fixed suffix hold an extended value and yield null if it cannot be
    /// decoded. Other names are tried as an encoded word and otherwise returned exactly as stored.
    /// </summary>
    private string GetParameter(string name)
    {
        NamedValueEntry entry = NamedValueEntry.FindByName(parameters, name);
        if (entry != null)
        {
            string result;
            if (name.EndsWith(StringDecoder2.GetString(1580707054), StringComparison.Ordinal))
            {
                if (TryDecodeExtendedValue(entry.GetValue(), out result))
                {
                    return result;
                }
                return null;
            }
            if (TryDecodeEncodedWord(entry.GetValue(), out result))
            {
                return result;
            }
            return entry.GetValue();
        }
        return null;
    }

    /// <summary>
    /// A null or empty value deletes any existing entry and adds nothing. Otherwise the value is
    /// encoded the way GetParameter will read it back, and an existing entry is updated in place so
    /// it keeps its position.
    /// </summary>
    private void SetParameter(string name, string value)
    {
        NamedValueEntry entry = NamedValueEntry.FindByName(parameters, name);
        if (string.IsNullOrEmpty(value))
        {
            if (entry != null)
            {
                parameters.Remove(entry);
            }
            return;
        }
        string text = string.Empty;
        text = ((!name.EndsWith(StringDecoder2.GetString(1580707054), StringComparison.Ordinal)) ? EncodeAndQuote(value) : EncodingLookup.EncodeForUrl(value));
        if (entry != null)
        {
            entry.SetValue(text);
        }
        else
        {
            GetAttributeList().Add(new NamedValueEntry(name, text));
        }
    }

    /// <summary>
    /// Strips one pair of wrapping delimiters and refuses text that still contains the delimiter.
    /// Non-ASCII text then becomes a base64 word and is wrapped, and wrapped ASCII is rewrapped.
    /// Unwrapped ASCII is wrapped only when some character is not a token character.
    /// </summary>
    private string EncodeAndQuote(string value)
    {
        string text = value;
        bool wasQuoted = IsQuoted(text);
        bool needsQuotes = false;
        if (wasQuoted)
        {
            text = text.Substring(1, text.Length - 2);
            needsQuotes = true;
        }
        if (text.IndexOf(StringDecoder2.GetString(1580700880), 0, StringComparison.Ordinal) >= 0)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1580270525), value));
        }
        if (HasNonAscii(text))
        {
            needsQuotes = true;
            text = EncodeBase64Word(text);
        }
        else if (!wasQuoted && TokenRules.CountTokenChars(text, 0) != text.Length)
        {
            needsQuotes = true;
        }
        if (needsQuotes)
        {
            text = StringDecoder2.GetString(1580700880) + text + StringDecoder2.GetString(1580700880);
        }
        return text;
    }

    private bool IsQuoted(string value)
    {
        // A value of one character is never treated as wrapped.
        if (value.Length > 1 && value.StartsWith(StringDecoder2.GetString(1580700880), StringComparison.Ordinal))
        {
            return value.EndsWith(StringDecoder2.GetString(1580700880), StringComparison.Ordinal);
        }
        return false;
    }

    private bool HasNonAscii(string value)
    {
        string text = value;
        for (int i = 0; i < text.Length; i++)
        {
            // Every code unit above U+007F counts, including each half of a surrogate pair.
            if (text[i] > '\u007f')
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Encodes the text as UTF-8 and then base64, and places it between a fixed prefix and suffix
    /// for TryDecodeEncodedWord to read back.
    /// </summary>
    private string EncodeBase64Word(string value)
    {
        string text = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        return StringDecoder2.GetString(1580270169) + text + StringDecoder2.GetString(1580270184);
    }

    private bool TryDecodeEncodedWord(string value, out string result)
    {
        result = null;
        string text = value;
        if (!IsQuoted(text) || text.Length < 10)
        {
            return false;
        }
        // Needs exactly five parts: fixed markers first and last, a charset name second, a fixed
        // encoding mark third (compared after lowercasing) and the base64 payload fourth.
        string[] parts = text.Split('?');
        if (parts.Length != 5 || parts[0] != StringDecoder2.GetString(1580270179) || parts[4] != StringDecoder2.GetString(1580270202) || parts[2].ToLowerInvariant() != StringDecoder2.GetString(1580711592))
        {
            return false;
        }
        try
        {
            // An unknown charset throws ArgumentException and a bad payload throws
            // FormatException. Both are caught, so GetParameter falls back to the stored text.
            Encoding encoding = Encoding.GetEncoding(parts[1]);
            byte[] bytes = Convert.FromBase64String(parts[3]);
            result = encoding.GetString(bytes, 0, bytes.Length);
            return true;
        }
        catch (ArgumentException)
        {
        }
        catch (FormatException)
        {
        }
        return false;
    }

    /// <summary>
    /// Needs exactly two apostrophes: the charset comes before the first, anything between them is
    /// skipped, and the text after the second is decoded. Percent escapes are gathered into bytes
    /// and decoded together so a multi-byte character stays whole, and each literal character
    /// flushes pending bytes first. For utf-8''a%C3%A9b, the bytes C3 A9 decode as one run and give
    /// aéb.
    /// </summary>
    private bool TryDecodeExtendedValue(string value, out string result)
    {
        result = null;
        int firstQuote = value.IndexOf('\'');
        if (firstQuote == -1)
        {
            return false;
        }
        int lastQuote = value.LastIndexOf('\'');
        // The second test fails when another apostrophe sits between the first and the last.
        if (firstQuote == lastQuote || value.IndexOf('\'', firstQuote + 1) != lastQuote)
        {
            return false;
        }
        string charset = value.Substring(0, firstQuote);
        string encodedText = value.Substring(lastQuote + 1, value.Length - (lastQuote + 1));
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        try
        {
            Encoding encoding = Encoding.GetEncoding(charset);
            // Each escaped byte uses three characters, so one byte per character is always enough
            // room.
            byte[] bytes = new byte[encodedText.Length];
            int byteCount = 0;
            for (int i = 0; i < encodedText.Length; i++)
            {
                if (Uri.IsHexEncoding(encodedText, i))
                {
                    bytes[byteCount++] = (byte)Uri.HexUnescape(encodedText, ref i);
                    // HexUnescape has already moved i past the escape, so stepping back one
                    // cancels the loop's own increment.
                    i--;
                    continue;
                }
                if (byteCount > 0)
                {
                    stringBuilder.Append(encoding.GetString(bytes, 0, byteCount));
                    byteCount = 0;
                }
                stringBuilder.Append(encodedText[i]);
            }
            if (byteCount > 0)
            {
                stringBuilder.Append(encoding.GetString(bytes, 0, byteCount));
            }
        }
        catch (ArgumentException)
        {
            return false;
        }
        result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return true;
    }
}
