using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// XML document writer.
/// </summary>
internal class XmlEscapingWriter
{
    private readonly XmlTextWriter writer;

    private readonly StringBuilder buffer;

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlEscapingWriter"/> class.
    /// </summary>
    /// <param name="stream">Target stream.</param>
    /// <param name="encoding">Character encoding.</param>
    /// <param name="isIndented">Autoindentation option.</param>
    public XmlEscapingWriter(Stream stream, Encoding encoding, bool isIndented)
    {
        // For code page 65000 with no preamble from the encoding, the bytes from exw.btrs are
        // written before the XML writer is created, so they come first in the stream.
        if (encoding.CodePage == 65000)
        {
            byte[] preamble = encoding.GetPreamble();
            if (preamble.Length == 0)
            {
                preamble = exw.btrs();
                stream.Write(preamble, 0, preamble.Length);
            }
        }

        this.writer = vsw.frdg(stream, encoding);
        // Scratch buffer reused by every EscapeXml call, so one instance must not escape text on
        // two threads at once.
        this.buffer = new StringBuilder(2048);
        Initialize();
        // Namespace processing is off, so names are written as given; SanitizeKeys replaces colons
        // in names.
        this.writer.Namespaces = false;
        if (isIndented)
        {
            this.writer.Formatting = Formatting.Indented;
            // One tab per nesting level.
            this.writer.Indentation = 1;
            this.writer.IndentChar = '\t';
        }
    }

    public XmlTextWriter GetXmlWriter()
    {
        return this.writer;
    }

    /// <summary>
    /// Writes the XML declaration and the root element start tag. This method is a shortcut for
    /// <see cref="M:System.Xml.XmlTextWriter.WriteStartDocument(System.Boolean)"/> and
    /// <see cref="M:System.Xml.XmlTextWriter.WriteStartElement(System.String)"/>.
    /// </summary>
    /// <param name="name">The root element name.</param>
    public void WriteDocumentStart(string name)
    {
        // Writes a standalone declaration. It must be paired with WriteDocumentEnd, which also
        // closes this root element.
        this.writer.WriteStartDocument(true);
        this.WriteStartElement(name);
    }

    /// <summary>
    /// Closes the root element, ends the document and flushes the output.
    /// This method is a shortcut for <see cref="M:System.Xml.XmlTextWriter.WriteEndElement"/>,
    /// <see cref="M:System.Xml.XmlTextWriter.WriteEndDocument"/> and
    /// <see cref="M:System.Xml.XmlTextWriter.Flush"/>.
    /// </summary>
    public void WriteDocumentEnd()
    {
        this.writer.WriteEndElement();
        this.writer.WriteEndDocument();
        this.writer.Flush();
    }

    /// <summary>
    /// Writes the specified start tag and increases the indentation level.
    /// This method is a shortcut for <see cref="M:System.Xml.XmlWriter.WriteStartElement(System.String)"/>.
    /// </summary>
    /// <param name="element">The name of the element.</param>
    public void WriteStartElement(string element)
    {
        this.writer.WriteStartElement(element);
        // The start hook runs after the start tag, while the end hooks run before the end tag; all
        // three hooks are empty.
        OnStartElement(element);
    }

    /// <summary>
    /// Writes an end tag for the current element and decreases the indentation level.
    /// This method is a shortcut for <see cref="M:System.Xml.XmlWriter.WriteEndElement"/>.
    /// </summary>
    public void WriteEndElement()
    {
        OnEndElement(null);
        this.writer.WriteEndElement();
    }

    /// <summary>
    /// Writes an end tag for the specified element and decreases the indentation level.
    /// This method is a shortcut for <see cref="M:System.Xml.XmlWriter.WriteEndElement"/>.
    /// </summary>
    /// <param name="element">The name of the element to close.</param>
    public void WriteEndElement(string element)
    {
        OnEndElement(element);
        this.writer.WriteEndElement();
    }

    /// <summary>
    /// Closes the current element by writing the full end tag.
    /// </summary>
    public void WriteFullEndElement()
    {
        OnEndElement(null);
        this.writer.WriteFullEndElement();
    }

    /// <summary>
    /// Closes the specified element by writing the full end tag.
    /// </summary>
    /// <param name="element">The name of the element to close.</param>
    public void WriteFullEndElement(string element)
    {
        OnEndElement(element);
        this.writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes raw markup to the stream without quoting.
    /// </summary>
    /// <param name="value">The value to write.</param>
    public void WriteRaw(string value)
    {
        this.writer.WriteRaw(value);
    }

    /// <summary>
    /// Writes the specified element without a value.
    /// </summary>
    /// <param name="element">The name of the element to write.</param>
    public void WriteElement(string element)
    {
        this.WriteElementString(element, null);
    }

    /// <summary>
    /// Writes the specified element with the specified value.
    /// </summary>
    /// <param name="element">The name of the element to write.</param>
    /// <param name="value">The value to write.</param>
    public void WriteElementString(string element, string value)
    {
        this.WriteStartElement(element);
        this.WriteText(value);
        this.WriteEndElement();
    }

    /// <summary>
    /// Writes the specified element with the specified value if the value passes the string check.
    /// </summary>
    /// <param name="element">The name of the element to write.</param>
    /// <param name="value">The value to write.</param>
    public void WriteOptionalElement(string element, string value)
    {
        if (yqa.gijt(value))
        {
            this.WriteElementString(element, value);
        }
    }

    /// <summary>
    /// Writes the specified element with the specified date if its year is greater than one.
    /// </summary>
    /// <param name="element">The name of the element to write.</param>
    /// <param name="value">The value to write.</param>
    public void WriteOptionalDate(string element, DateTime value)
    {
        // Year 1 covers default(DateTime), so unset dates are skipped.
        if (value.Year > 1)
        {
            this.WriteElementString(element, hoq.chcf(value));
        }
    }

    /// <summary>
    /// Writes the specified element with the specified integer value.
    /// </summary>
    /// <param name="element">The name of the element to write.</param>
    /// <param name="value">The value to write.</param>
    public void WriteElementString(string element, int value)
    {
        this.WriteElementString(element, hoq.chcl(value));
    }

    /// <summary>
    /// Writes the specified value to the output stream by quoting special characters.
    /// </summary>
    /// <param name="value">The value to write.</param>
    public void WriteText(string value)
    {
        this.writer.WriteString(this.EscapeXml(value));
    }

    public void WriteAttribute(string attr, string value)
    {
        this.writer.WriteAttributeString(attr, this.EscapeXml(value));
    }

    /// <summary>
    /// Writes the content of the stream as base-64 encoded text.
    /// </summary>
    /// <param name="stream">The stream to encode.</param>
    public void WriteBase64Stream(Stream stream)
    {
        MemoryStream memoryStream = stream as MemoryStream;
        if (memoryStream != null)
        {
            // GetBuffer avoids a copy. Content is taken from offset 0 up to Length, whatever the
            // Position.
            this.WriteBase64(memoryStream.GetBuffer(), 0, (int)stream.Length);
            return;
        }

        this.WriteBase64(yqa.gijp(stream), 0, (int)stream.Length);
    }

    /// <summary>
    /// Writes a base-64 encoded content.
    /// </summary>
    /// <param name="buffer">The buffer that contains the content to write.</param>
    /// <param name="start">The offset of the content in the buffer.</param>
    /// <param name="length">The length of the content in the buffer.</param>
    public void WriteBase64(byte[] buffer, int start, int length)
    {
        oyc reader = new oyc(buffer, start, length);
        while (!reader.dzhy())
        {
            this.WriteText(reader.dzhx());
            // Each chunk from oyc is followed by the fixed whitespace string.
            this.writer.WriteWhitespace(StringTable2.GetString2(2122252492));
        }
    }

    internal string EscapeXml(string value, bool perserveWhite)
    {
        // A value with only valid characters is returned as the same instance.
        if (!NeedsEscaping(value))
        {
            return value;
        }

        this.buffer.Length = 0;
        for (int i = 0; i < value.Length; i++)
        {
            char ch = value[i];
            if (IsXmlChar(ch))
            {
                this.buffer.Append(ch);
            }
            else if (perserveWhite)
            {
                this.buffer.Append(' ');
            }
        }

        return this.buffer.ToString();
    }

    public string EscapeXml(string value)
    {
        return this.EscapeXml(value, false);
    }

    private static bool NeedsEscaping(string value)
    {
        // A value rejected by yqa.gijt is returned unchanged.
        if (!yqa.gijt(value))
        {
            return false;
        }

        for (int i = 0; i < value.Length; i++)
        {
            if (!IsXmlChar(value[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks whether specified character is valid XML character.
    /// </summary>
    /// <param name="ch">Character to check.</param>
    /// <returns>True if the character is valid XML character.</returns>
    protected static bool IsXmlChar(char ch)
    {
        // Accepts tab, line feed, carriage return, 0x20 to 0xD7FF and 0xE000 to 0xFFFD. Surrogate
        // halves fall outside these ranges, so characters beyond the basic plane are removed.
        if (ch == '\t' || ch == '\n' || ch == '\r')
        {
            return true;
        }

        if (ch < 32 || ch > '\ud7ff')
        {
            return ch >= '\ue000' && !(ch > '\ufffd');
        }

        return true;
    }

    /// <summary>
    /// Maps each key that is not a valid element name to a replacement unique among all keys and
    /// earlier replacements; valid keys get no entry. Returns null when every key is valid.
    /// </summary>
    public static IDictionary<string, string> SanitizeKeys(IDictionary<string, string> names)
    {
        IDictionary<string, string> result = null;
        string candidate;
        int suffix;
        StringBuilder nameBuilder = new StringBuilder(1024);
        foreach (string name in names.Keys)
        {
            if (!IsValidElementName(name))
            {
                if (result == null)
                {
                    result = ees<string>.blrp();
                }

                ReplaceInvalidChars(name, nameBuilder);
                string baseName = nameBuilder.ToString();
                candidate = baseName;
                // Tries the base name first, then the formatted name with suffixes 1 to 998; if
                // all are taken, the key gets no entry. For example, "a b" maps to "a_b", or to a
                // suffixed form if "a_b" is already a key.
                for (suffix = 1; suffix < 1000; suffix++)
                {
                    if (!names.ContainsKey(candidate) && !result.Values.Contains(candidate))
                    {
                        result.Add(name, candidate);
                        break;
                    }

                    candidate = string.Format(StringTable2.GetString2(2122316991), baseName, suffix);
                }
            }
        }

        return result;
    }

    private static bool IsValidElementName(string name)
    {
        // An empty name is invalid.
        if (name.Length == 0 || !IsValidNameStartChar(name[0]))
        {
            return false;
        }

        for (int i = 1; i < name.Length; i++)
        {
            if (!IsValidNameChar(name[i]))
            {
                return false;
            }
        }

        return true;
    }

    private static void ReplaceInvalidChars(string name, StringBuilder buffer)
    {
        buffer.Length = 0;
        if (name.Length == 0)
        {
            return;
        }

        // Each invalid character becomes one underscore, so the length is kept; for example,
        // "1a:b" becomes "_a_b".
        buffer.Append(IsValidNameStartChar(name[0]) ? name[0] : '_');
        for (int i = 1; i < name.Length; i++)
        {
            buffer.Append(IsValidNameChar(name[i]) ? name[i] : '_');
        }
    }

    private static bool IsValidNameStartChar(char ch)
    {
        // Start characters accepted: A–Z, underscore, a–z, 0xC0–0xD6, 0xD8–0xF6, 0xF8–0x2FF,
        // 0x370–0x37D, 0x37F–0x1FFF, 0x200C–0x200D, 0x2070–0x218F, 0x2C00–0x2FEF, 0x3001–0xD7FF,
        // 0xF900–0xFDCF and 0xFDF0–0xFFFD. Colons and digits are not accepted.
        if ((ch >= 'A' && ch <= 'Z') || ch == '_')
        {
            return true;
        }

        if (ch < 97 || ch > 'z')
        {
            if (ch < 192 || ch > 214)
            {
                if (ch < 216 || ch > 246)
                {
                    if (ch < 248 || ch > 767)
                    {
                        if (ch < 880 || ch > 893)
                        {
                            if (ch < 895 || ch > 8191)
                            {
                                if (ch < 8204 || ch > 8205)
                                {
                                    if (ch < 8304 || ch > 8591)
                                    {
                                        if (ch < 11264 || ch > 12271)
                                        {
                                            if (ch < 12289 || ch > '\ud7ff')
                                            {
                                                if (ch < 63744 || ch > 64975)
                                                {
                                                    return ch >= 65008 && !(ch > 65533);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return true;
    }

    private static bool IsValidNameChar(char ch)
    {
        // Later characters may also be '-', '.', 0–9, 0xB7, 0x300–0x36F or 0x203F–0x2040.
        if (IsValidNameStartChar(ch) || ch == '-' || ch == '.')
        {
            return true;
        }

        if (ch < 48 || ch > 57)
        {
            if (ch != 183)
            {
                if (ch < 768 || ch > 879)
                {
                    return ch >= 8255 && !(ch > 8256);
                }
            }
        }

        return true;
    }

    private static void Initialize()
    {
    }

    private static void OnStartElement(string element)
    {
    }

    private static void OnEndElement(string element)
    {
    }
}
