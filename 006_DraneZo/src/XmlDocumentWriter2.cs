/// <summary>
/// Wraps an XmlTextWriter to write an XML document to a stream, removing characters XML cannot hold
/// from all text and attribute values before writing. Callers open with WriteDocumentStart, nest
/// StartElement and End calls, and finish with EndDocument, which closes the root and flushes. A
/// reusable StringBuilder serves the character filtering. The static MakeXmlNameMap turns
/// dictionary keys that are not valid XML names into unique usable ones.
/// </summary>
internal class XmlDocumentWriter2
{
    private readonly System.Xml.XmlTextWriter writer;
    private readonly System.Text.StringBuilder buffer;

    public XmlDocumentWriter2(System.IO.Stream a, System.Text.Encoding b, bool c)
    {
        // For code page 65000, an encoding without its own preamble gets a default one written
        // straight to the stream before the XML writer exists, so it precedes all XML output.
        if (b.CodePage == 65000)
        {
            byte[] array = b.GetPreamble();
            if (array.Length == 0)
            {
                array = EncodingDetector.GetDefaultPreamble();
                a.Write(array, 0, array.Length);
            }
        }

        writer = XmlHelper2.CreateXmlWriter(a, b);
        buffer = new System.Text.StringBuilder(2048);
        OnCreated();
        // Namespaces must be set before anything is written through the writer, which holds right
        // after creation.
        writer.Namespaces = false;
        if (c)
        {
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.Indentation = 1;
            writer.IndentChar = '\t';
        }
    }

    internal System.Xml.XmlTextWriter GetWriter()
    {
        return writer;
    }

    public void WriteDocumentStart(string a)
    {
        // Emits the XML declaration with standalone set to yes, then opens the root element that
        // EndDocument closes.
        writer.WriteStartDocument(standalone: true);
        this.StartElement(a);
    }

    public void EndDocument()
    {
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
    }

    public void StartElement(string a)
    {
        writer.WriteStartElement(a);
        OnStartElement(a);
    }

    /// <summary>
    /// WriteEndElement may close an element with no content as a self-closing tag, while the Full
    /// variants below always write a separate end tag.
    /// </summary>
    public void EndElement()
    {
        OnEndElement(null);
        writer.WriteEndElement();
    }

    public void EndNamedElement(string a)
    {
        OnEndElement(a);
        writer.WriteEndElement();
    }

    public void EndFullElement()
    {
        OnEndElement(null);
        writer.WriteFullEndElement();
    }

    public void EndNamedFullElement(string a)
    {
        OnEndElement(a);
        writer.WriteFullEndElement();
    }

    public void WriteRaw(string a)
    {
        writer.WriteRaw(a);
    }

    public void WriteEmptyElement(string a)
    {
        this.WriteElement(a, null);
    }

    public void WriteElement(string a, string b)
    {
        StartElement(a);
        WriteText(b);
        EndElement();
    }

    public void WriteElementIfNotEmpty(string a, string b)
    {
        if (DataHelpers.HasText(b))
        {
            WriteElement(a, b);
        }
    }

    public void WriteDateElement(string a, System.DateTime b)
    {
        // Dates in year 1, such as default(DateTime), are skipped rather than written.
        if (b.Year > 1)
        {
            WriteElement(a, ValueConverter6.FormatInvariantDateOne(b));
        }
    }

    public void WriteIntElement(string a, int b)
    {
        WriteElement(a, ValueConverter6.FormatIntegerText(b));
    }

    public void WriteText(string a)
    {
        writer.WriteString(Sanitize(a));
    }

    public void WriteAttribute(string a, string b)
    {
        writer.WriteAttributeString(a, Sanitize(b));
    }

    public void WriteBinary(System.IO.Stream a)
    {
        // The exposed buffer avoids a copy; only Length bytes from its offset are used, because the
        // buffer may be longer than the data.
        if (a is System.IO.MemoryStream memoryStream && memoryStream.TryGetBuffer(out System.ArraySegment<byte> segment))
        {
            this.WriteBase64(segment.Array, segment.Offset, (int)a.Length);
            return;
        }

        // Other streams are read into an array; a.Length supplies the count, so the stream must
        // report a length.
        this.WriteBase64(DataHelpers.ReadAllBytes(a), 0, (int)a.Length);
    }

    public void WriteBase64(byte[] a, int b, int c)
    {
        Base64LineReader reader = new Base64LineReader(a, b, c);
        while (!reader.AtEnd())
        {
            this.WriteText(reader.NextChunk());
            // After each encoded chunk a fixed whitespace separator is written directly, bypassing
            // Sanitize.
            writer.WriteWhitespace(StringDecoder2.GetString(1580694430));
        }
    }

    internal string EscapeXml(string a, bool b)
    {
        // When every character is allowed, the original string is returned without a copy.
        if (!ContainsInvalidChars(a))
        {
            return a;
        }

        // The shared buffer is cleared here, so calls on one instance must not overlap. Disallowed
        // characters are dropped when b is false and become spaces when it is true: a, U+0001, b
        // gives "ab" or "a b".
        buffer.Length = 0;
        for (int i = 0; i < a.Length; i++)
        {
            char c = a[i];
            if (IsXmlChar(c))
            {
                buffer.Append(c);
            }
            else if (b)
            {
                buffer.Append(' ');
            }
        }

        return buffer.ToString();
    }

    public string Sanitize(string a)
    {
        return this.EscapeXml(a, b: false);
    }

    private static bool ContainsInvalidChars(string a)
    {
        if (!DataHelpers.HasText(a))
        {
            return false;
        }

        for (int i = 0; i < a.Length; i++)
        {
            if (!IsXmlChar(a[i]))
            {
                return true;
            }
        }

        return false;
    }

    protected static bool IsXmlChar(char a)
    {
        // Allows tab, LF, CR, U+0020 to U+D7FF and U+E000 to U+FFFD; surrogate halves fall outside
        // these ranges, so characters beyond U+FFFF are removed.
        if (a == '\t' || a == '\n' || a == '\r')
        {
            return true;
        }

        if (a >= ' ' && a <= '\ud7ff')
        {
            return true;
        }

        return a >= '\ue000' && a <= '\ufffd';
    }

    public static System.Collections.Generic.IDictionary<string, string> MakeXmlNameMap(System.Collections.Generic.IDictionary<string, string> a)
    {
        // Returns null when every key is already a valid name; otherwise the map holds,
        // case-insensitively, only the keys that needed a replacement.
        System.Collections.Generic.IDictionary<string, string> dictionary = null;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(1024);
        foreach (string key in a.Keys)
        {
            if (IsValidXmlName(key))
            {
                continue;
            }

            if (dictionary == null)
            {
                dictionary = CaseInsensitiveDictionaryFactory<string>.CreateCaseInsensitive();
            }

            BuildXmlName(key, stringBuilder);
            string text = stringBuilder.ToString();
            string text2 = text;
            // The sanitized name is tried first, then formatted variants with counters 1 to 998,
            // for up to 999 candidates. A candidate is rejected if it matches any original key or,
            // ignoring case, any name already assigned; a key with no free candidate gets no
            // entry. With keys "1a" and "_a", "1a" becomes "_a", which collides, so a counter
            // variant is used.
            for (int i = 1; i < 1000; i++)
            {
                if (!a.ContainsKey(text2) && !System.Linq.Enumerable.Contains(dictionary.Values, text2, System.StringComparer.OrdinalIgnoreCase))
                {
                    dictionary.Add(key, text2);
                    break;
                }

                text2 = string.Format(StringDecoder2.GetString(1580695684), text, i);
            }
        }

        return dictionary;
    }

    private static bool IsValidXmlName(string a)
    {
        if (a.Length == 0 || !IsNameStartChar(a[0]))
        {
            return false;
        }

        for (int i = 1; i < a.Length; i++)
        {
            if (!IsNameChar(a[i]))
            {
                return false;
            }
        }

        return true;
    }

    private static void BuildXmlName(string a, System.Text.StringBuilder b)
    {
        b.Length = 0;
        if (a.Length != 0)
        {
            // An invalid first character and each invalid later character become '_', keeping the
            // length, so "1 a" becomes "__a".
            b.Append(IsNameStartChar(a[0]) ? a[0] : '_');
            for (int i = 1; i < a.Length; i++)
            {
                b.Append(IsNameChar(a[i]) ? a[i] : '_');
            }
        }
    }

    /// <summary>
    /// Colon is not among the accepted characters here or in IsNameChar, so any key containing ':'
    /// is always remapped.
    /// </summary>
    private static bool IsNameStartChar(char a)
    {
        if (a >= 'A' && a <= 'Z')
        {
            return true;
        }

        if (a == '_')
        {
            return true;
        }

        if (a >= 'a' && a <= 'z')
        {
            return true;
        }

        if (a >= '\u00c0' && a <= '\u00d6')
        {
            return true;
        }

        if (a >= '\u00d8' && a <= '\u00f6')
        {
            return true;
        }

        if (a >= 'ø' && a <= '\u02ff')
        {
            return true;
        }

        if (a >= 'Ͱ' && a <= 'ͽ')
        {
            return true;
        }

        if (a >= 'Ϳ' && a <= '\u1fff')
        {
            return true;
        }

        if (a >= '\u200c' && a <= '\u200d')
        {
            return true;
        }

        if (a >= '\u2070' && a <= '\u218f')
        {
            return true;
        }

        if (a >= '\u2c00' && a <= '\u2fef')
        {
            return true;
        }

        if (a >= '\u3001' && a <= '\ud7ff')
        {
            return true;
        }

        if (a >= '\uf900' && a <= '\ufdcf')
        {
            return true;
        }

        return a >= '\ufdf0' && a <= '\ufffd';
    }

    private static bool IsNameChar(char a)
    {
        if (IsNameStartChar(a))
        {
            return true;
        }

        if (a == '-')
        {
            return true;
        }

        if (a == '.')
        {
            return true;
        }

        if (a >= '0' && a <= '9')
        {
            return true;
        }

        if (a == '·')
        {
            return true;
        }

        if (a >= '\u0300' && a <= 'ͯ')
        {
            return true;
        }

        return a >= '‿' && a <= '⁀';
    }

    private static void OnCreated()
    {
    }

    private static void OnStartElement(string a)
    {
    }

    private static void OnEndElement(string a)
    {
    }
}
