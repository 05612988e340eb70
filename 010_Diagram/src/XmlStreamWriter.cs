/*
 * Serializes XML by writing characters straight to a TextWriter, keeping only a stack of open
 * elements. StartElement leaves the start tag open (m_bInStartTag) so attributes can be appended.
 * The next child, text or end call closes it with '>' or '/>', so attribute calls must come right
 * after StartElement. m_sp, m_rgqualifiedNames and m_rgfHasChildren form the stack: names give the
 * matching end tag, and child flags decide whether an end tag goes on a new indented line. Text
 * and attribute values pass through WriteEscaped, which consults a static 64K byte map loaded once
 * from embedded resources. Typed overloads treat sentinels such as MinValue, Guid.Empty or default
 * as unset and write nothing. The Write*ValueElement helpers build one fixed-name element carrying
 * a name, a value and unit/formula/error attributes.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using Aspose.Diagram;

/// <summary>
/// Writer optimized for serializing XML.
/// </summary>
internal sealed class XmlStreamWriter
{
    /// <summary>
    /// NS_DECL is "/&gt;" for self-closing tags and END_TAG is "&lt;/" for end tags; both are
    /// written as char ranges.
    /// </summary>
    private static char[] NS_DECL = { '/', '>' };
    private static char[] END_TAG = { '<', '/' };

    // Shared character map, loaded once from the embedded resources.
    private static byte[] m_rgByteMap = new byte[65536];
    /// <summary>
    /// The map in m_rgByteMap has one byte per UTF-16 code unit. A set 0x80 bit means the char is
    /// copied as is, and a clear bit sends it to the special-case handling in WriteEscaped and
    /// WriteEncodedName. This volatile flag lets Init skip the lock once the map is filled.
    /// </summary>
    private static volatile bool m_bByteMapLoaded = false;

    // 
    // State
    //

    private bool m_bInStartTag;

    /// <summary>
    /// Indexed by depth: entry d is set when an element starts while d+1 elements are open, and
    /// cleared when that parent ends. Its 384 entries, sized in Init, bound the nesting depth.
    /// </summary>
    private bool[] m_rgfHasChildren;

    // The element name qualified by its namespace prefix.
    private string[] m_rgqualifiedNames = null;
    /// <summary>
    /// Counts open elements. StartElement stores the name at index m_sp and then increments it;
    /// each end method decrements it first and reads that same index.
    /// </summary>
    private int m_sp = 0;
    private TextWriter m_textWriter;
    private XmlFormatting m_formatting;
    /// <summary>
    /// 384 indent chars. After a newline the first m_sp are written, so each nesting level adds one
    /// char.
    /// </summary>
    private char[] m_rgchIndent = null;
    /// <summary>
    /// When true, WriteEscaped and WriteEncodedName use the alternative replacement strings and
    /// also rewrite an underscore that starts an _xHHHH_ pattern.
    /// </summary>
    private bool m_useCharacterEntityReferences = false;
    /// <summary>
    /// Selects double quotes around attribute values when true and single quotes otherwise. Only
    /// the Stream constructor sets it, so every other constructor produces single quotes.
    /// </summary>
    private bool m_bXmlOuput = false;

    /// <summary>
    /// The StreamWriter wraps the stream, and Close on this writer closes the StreamWriter and with
    /// it the stream.
    /// </summary>
    public XmlStreamWriter(Stream stream, Encoding encoding, bool bXmlOutput)
    {
        this.m_bXmlOuput = bXmlOutput;
        m_textWriter = new StreamWriter(stream, encoding);
        Init();
    }

    /// <summary>
    /// The file is created or overwritten (append is false), and attribute quotes stay single.
    /// </summary>
    public XmlStreamWriter(string filename, Encoding encoding)
    {
        m_textWriter = new StreamWriter(filename, false, encoding);
        Init();
    }

    /// <summary>
    /// Output is appended to the given StringBuilder through a StringWriter.
    /// </summary>
    public XmlStreamWriter(StringBuilder stringBuilder)
    {
        m_textWriter = new StringWriter(stringBuilder);
        Init();
    }

    /// <summary>
    /// The given writer is used directly, so Close on this object closes it too.
    /// </summary>
    public XmlStreamWriter(StreamWriter writer)
    {
        m_textWriter = writer;
        Init();
    }

    /// <summary>
    /// An empty Guid counts as unset and writes nothing, not even the attribute name.
    /// </summary>
    public void WriteAttribute(string name, Guid value)
    {
        if (value == Guid.Empty)
            return;
        WriteNonEmptyAttribute(name, DiagramValueConverter.FormatGuid(value));
    }

    /// <summary>
    /// default(BOOL) is unset. BOOL.False maps to one string-table text and every other value to
    /// the other.
    /// </summary>
    public void WriteAttribute(string name, BOOL value)
    {
        if (value == default(BOOL))
            return;
        WriteNonEmptyAttribute(name, value == BOOL.False ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
    }

    /// <summary>
    /// int.MinValue marks an unset value. Any other int is formatted by ElementBase.fuq.
    /// </summary>
    public void WriteAttribute(string name, int value)
    {
        if (value == int.MinValue)
            return;
        WriteNonEmptyAttribute(name, ElementBase.fuq(value));
    }

    /// <summary>
    /// long.MinValue is the unset marker for this overload.
    /// </summary>
    public void WriteAttribute(string name, long value)
    {
        if (value == long.MinValue)
            return;
        WriteNonEmptyAttribute(name, ElementBase.fuq(value));
    }

    /// <summary>
    /// Only double.MinValue is skipped. NaN never compares equal, so it is still formatted and
    /// written.
    /// </summary>
    public void WriteAttribute(string name, double value)
    {
        if (value == double.MinValue)
            return;
        WriteNonEmptyAttribute(name, DiagramValueConverter.FormatInvariantNumber(value));
    }

    /// <summary>
    /// DateConstants.poh is the unset date, and other dates go through FormatLocalDate.
    /// </summary>
    public void WriteAttribute(string name, DateTime value)
    {
        if (value == DateConstants.poh)
            return;
        WriteNonEmptyAttribute(name, DiagramValueConverter.FormatLocalDate(value));
    }

    /// <summary>
    /// Writes an attribute; the value is escaped.
    /// </summary>
    /// <param name="name">Attribute name.</param>
    /// <param name="value">Value.</param>
    public void WriteAttribute(string name, string value)
    {
        // Unlike the NonEmpty variants, a null or empty value still writes the name followed by an
        // empty quoted value. No check is made that a start tag is open, so calling this after
        // content has been written produces broken markup.
        m_textWriter.Write(' ');
        m_textWriter.Write(name);
        m_textWriter.Write('=');
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
        if (value != null)
        {
            WriteEscaped(value, true);
        }
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
    }

    /// <summary>
    /// Writes an attribute unless the value is null or empty; the value is escaped.
    /// </summary>
    /// <param name="name">Attribute name.</param>
    /// <param name="value">Value.</param>
    public void WriteNonEmptyAttribute(string name, string value)
    {
        // A null or empty value writes nothing at all, which is what lets the typed overloads pass
        // a formatted empty string to mean "omit".
        if (value == null || value.Length == 0)
            return;
        m_textWriter.Write(' ');
        m_textWriter.Write(name);
        m_textWriter.Write('=');
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
        if (value != null)
        {
            WriteEscaped(value, true);
        }
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
    }

    /// <summary>
    /// Writes an attribute unless the value is null or empty; the value is escaped.
    /// </summary>
    /// <param name="name">Attribute name.</param>
    /// <param name="value1">Not used.</param>
    /// <param name="value2">Value.</param>
    public void WriteNonEmptyAttribute(string name, string value1, string value2)
    {
        // value1 is never read; only value2 decides whether the attribute is written and supplies
        // its text.
        if (value2 == null || value2.Length == 0)
            return;
        m_textWriter.Write(' ');
        m_textWriter.Write(name);
        m_textWriter.Write('=');
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
        if (value2 != null)
        {
            WriteEscaped(value2, true);
        }
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
    }

    /// <summary>
    /// Writes a prefixed attribute unless the value is null or empty; the value is escaped.
    /// </summary>
    /// <param name="prefix">Attribute prefix.</param>
    /// <param name="localName">Attribute local name.</param>
    /// <param name="name2">Not used.</param>
    /// <param name="value">Value.</param>
    public void WriteQualifiedAttribute(string prefix, string localName, string name2, string value)
    {
        // The name is built from what is non-null: localName alone, prefix alone, or
        // prefix:localName when both are present. name2 is ignored.
        if (value == null || value.Length == 0)
            return;
        m_textWriter.Write(' ');
        if (prefix == null)
        {
            m_textWriter.Write(localName);
        }
        else if (localName == null)
        {
            m_textWriter.Write(prefix);
        }
        else
        {
            m_textWriter.Write(prefix);
            m_textWriter.Write(':');
            m_textWriter.Write(localName);
        }
        m_textWriter.Write('=');
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
        if (value != null)
        {
            WriteEscaped(value, true);
        }
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
    }

    /// <summary>
    /// Writes a prefixed attribute unless the value is null or empty.
    /// </summary>
    /// <param name="prefix">Attribute prefix.</param>
    /// <param name="localName">Atribute local name.</param>
    /// <param name="name2">Not used.</param>
    /// <param name="value">Value.</param>
    /// <param name="escape">True if the attribute value needs to be escaped.</param>
    public void WriteQualifiedAttribute(string prefix, string localName, string name2, string value, bool escape)
    {
        // With escape false the value is copied verbatim, so the caller must already have escaped
        // quotes, '<' and '&'.
        if (value == null || value.Length == 0)
            return;
        m_textWriter.Write(' ');
        if (prefix == null)
        {
            m_textWriter.Write(localName);
        }
        else if (localName == null)
        {
            m_textWriter.Write(prefix);
        }
        else
        {
            m_textWriter.Write(prefix);
            m_textWriter.Write(':');
            m_textWriter.Write(localName);
        }
        m_textWriter.Write('=');
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
        if (value != null)
        {
            if (escape)
                WriteEscaped(value, true);
            else
                m_textWriter.Write(value);
        }
        if (this.m_bXmlOuput)
            m_textWriter.Write('"');
        else
            m_textWriter.Write('\'');
    }

    // Write any pending state to make way for a child or data token.
    private void Closing(bool bNewLine)
    {
        // bNewLine is not read. The open start tag is closed, and when indenting a newline plus
        // m_sp indent chars follow. At depth 0 no newline is written, so a root element continues
        // on the current line.
        if (m_bInStartTag)
        {
            // We have unterminated start tag, so write
            // out the closing angle bracket.
            m_textWriter.Write('>');
            m_bInStartTag = false;
        }

        if (m_formatting == XmlFormatting.Indented &&
            m_sp > 0)
        {
            m_textWriter.WriteLine();
            m_textWriter.Write(m_rgchIndent, 0, m_sp);
        }
    }

    // Write any pending state to make way for a new element in the stream.
    private void ClosingForNewElement(bool bNewLine)
    {
        // Unlike Closing, this writes the newline even at depth 0. When the root ends after having
        // children, its end tag therefore starts its own line at column zero.
        if (m_bInStartTag)
        {
            m_textWriter.Write('>');
            m_bInStartTag = false;
        }

        if (m_formatting == XmlFormatting.Indented)
        {
            m_textWriter.WriteLine();

            if (m_sp > 0)
            {
                m_textWriter.Write(m_rgchIndent, 0, m_sp);
            }
        }
    }

    /// <summary>
    /// Writes a text node; ampersands are written as they are.
    /// </summary>
    /// <param name="text">Text node.</param>
    public void WriteText(string text)
    {
        // Existing '&' characters pass through, so entity references already in the text survive,
        // while '<' and '>' are still escaped. Only the start tag is closed, with no newline and
        // without marking children, so the element's end tag follows on the same line.
        if (text == null || text.Length == 0)
            return;
        if (m_bInStartTag)
        {
            m_textWriter.Write('>');
            m_bInStartTag = false;
        }
        WriteEscaped(text, false, true);
    }

    /// <summary>
    /// Writes an escaped text node.
    /// </summary>
    /// <param name="text">Text node.</param>
    public void WriteEscapedText(string text)
    {
        // Same as WriteText, except that '&' is escaped too.
        if (text == null || text.Length == 0)
            return;
        if (m_bInStartTag)
        {
            m_textWriter.Write('>');
            m_bInStartTag = false;
        }
        WriteEscaped(text, false);
    }

    /// <summary>
    /// Writes text, escaped or as it is.
    /// </summary>
    /// <param name="text">Text to write.</param>
    /// <param name="escape">True if the text should be escaped.</param>
    public void WriteRawOrEscaped(string text, bool escape)
    {
        // No empty-string check is made, so an open start tag is closed even for empty text.
        if (m_bInStartTag)
        {
            m_textWriter.Write('>');
            m_bInStartTag = false;
        }
        if (escape)
        {
            WriteEscaped(text, false);
            return;
        }
        m_textWriter.Write(text);
    }

    /// <summary>
    /// Despite the name, this writes a child element whose content is the base64 text. A null array
    /// writes nothing.
    /// </summary>
    public void WriteBase64Attribute(string localName, byte[] value)
    {
        if (value == null) return;
        string val = DiagramValueConverter.EncodeBase64(value);
        WriteElement(localName, val);
    }

    /// <summary>
    /// The WriteAttribute2 overloads write child elements, not attributes, and use the same unset
    /// sentinels as WriteAttribute.
    /// </summary>
    public void WriteAttribute2(string val, double value)
    {
        if (value == double.MinValue) return;
        WriteElement(val, DiagramValueConverter.FormatInvariantNumber(value));
    }

    public void WriteAttribute2(string val, int value)
    {
        if (value == int.MinValue) return;
        WriteElement(val, ElementBase.fuq(value));
    }

    public void WriteAttribute2(string val, BOOL value)
    {
        if (value == default(BOOL)) return;
        WriteElement(val, value == BOOL.False ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
    }

    /// <summary>
    /// Writes an element to the output stream.
    /// The value should not be pre-escaped.
    /// </summary>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public void WriteElement(string elementName, string value)
    {
        // Shorthand for an unprefixed element with an escaped value.
        WriteElement(null, elementName, null, value, true);
    }

    /// <summary>
    /// Writes an element to the output stream.
    /// The value should not be pre-escaped.
    /// </summary>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="prefix">Not used.</param>
    /// <param name="value">Value of the element.</param>
    public void WriteElement(string elementName, string prefix, string value)
    {
        // The middle argument is passed through as the unused prefix1, so the element gets no
        // prefix.
        WriteElement(null, elementName, prefix, value, true);
    }

    /// <summary>
    /// Writes an element to the output stream.
    /// </summary>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="escape">True if the value should be escaped.</param>
    public void WriteElement(string elementName, string value, bool escape)
    {
        // Lets the caller switch off escaping for a value that is already escaped.
        WriteElement(null, elementName, null, value, escape);
    }

    /// <summary>
    /// Writes an element to the output stream.
    /// An empty value gives a self closing element.
    /// </summary>
    /// <param name="prefix">Element prefix.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="prefix1">Not used.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="escape">True if the value should be escaped.</param>
    public void WriteElement(string prefix, string elementName, string prefix1, string value, bool escape)
    {
        // Ending pending start tag.
        Closing(true);

        // The parent is marked so that its end tag later goes on a new line. The element is
        // complete when this method returns, so nothing is pushed onto the stack.
        if (m_sp > 0)
            m_rgfHasChildren[m_sp - 1] = true;

        string qualifiedName = elementName;
        if (prefix != null)
        {
            // The prefix and name are joined with a separator from the string table.
            qualifiedName = prefix + StringTable.GetString2(-231449745) + elementName;
        }

        // Write the element.
        m_textWriter.Write('<');
        m_textWriter.Write(qualifiedName);
        // A null or empty value yields a self-closing tag, for example <name/>, and no end tag is
        // written.
        if (value == null || value == string.Empty)
        {
            m_textWriter.Write(NS_DECL, 0, NS_DECL.Length);
            return;
        }
        m_textWriter.Write('>');
        if (escape)
            WriteEscaped(value, false);
        else
            m_textWriter.Write(value);

        // Write the ending tag.
        m_textWriter.Write(END_TAG, 0, 2);
        m_textWriter.Write(qualifiedName);
        m_textWriter.Write('>');
    }

    /// <summary>
    /// Writes an element to the output stream.
    /// The value should not be pre-escaped.
    /// </summary>
    /// <param name="prefix">Element prefix.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="prefix1">Not used.</param>
    /// <param name="value">Value of the element.</param>
    public void WriteElement(string prefix, string elementName, string prefix1, string value)
    {
        WriteElement(prefix, elementName, prefix1, value, true);
    }

    /// <summary>
    /// Writes a start element.
    /// </summary>
    /// <param name="elementName">Name of the element.</param>
    public void StartElement(string elementName)
    {
        // Unprefixed start tag. Attributes may follow until the next content or end call.
        StartElement(null, elementName, null);
    }

    /// <summary>
    /// Writes a start element.
    /// </summary>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="prefix1">Not used.</param>
    public void StartElement(string elementName, string prefix1)
    {
        // prefix1 is passed on but never read.
        StartElement(null, elementName, prefix1);
    }

    /// <summary>
    /// Writes a start element.
    /// </summary>
    /// <param name="prefix">Element prefix.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="prefix1">Not used.</param>
    public void StartElement(string prefix, string elementName, string prefix1)
    {
        // End pending start tag.
        Closing(true);

        // Write the element.
        m_textWriter.Write('<');
        // The qualified name built here is also what the matching end call writes.
        string qualifiedName = elementName;
        if (prefix != null)
        {
            qualifiedName = prefix + StringTable.GetString2(-231449745) + elementName;
        }
        m_textWriter.Write(qualifiedName);

        // Mark having children on parent element.
        if (m_sp > 0)
            m_rgfHasChildren[m_sp - 1] = true;

        // The name is stored at the current depth before the depth is incremented, so the end call
        // finds it at m_sp after decrementing.
        m_rgqualifiedNames[m_sp++] = qualifiedName;

        // We start a start tag.
        m_bInStartTag = true;
    }

    /// <summary>
    /// Writes a start element, optionally encoding the name.
    /// </summary>
    /// <param name="prefix">Element prefix.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="encodeName">True if the name should be encoded.</param>
    public void StartElement(string prefix, string elementName, bool encodeName)
    {
        // End pending start tag.
        Closing(true);

        // Write the element.
        m_textWriter.Write('<');
        string qualifiedName = elementName;
        if (prefix != null)
        {
            qualifiedName = prefix + StringTable.GetString2(-231449745) + elementName;
        }
        // Only the written tag is encoded and the stack keeps the raw name, so
        // EndElementEscaped(true) must be used to encode the end tag the same way.
        if (encodeName)
            WriteEncodedName(qualifiedName);
        else
            m_textWriter.Write(qualifiedName);

        // Mark having children on parent element.
        if (m_sp > 0)
            m_rgfHasChildren[m_sp - 1] = true;

        m_rgqualifiedNames[m_sp++] = qualifiedName;

        // We start a start tag.
        m_bInStartTag = true;
    }

    /// <summary>
    /// Writes an end element; an open start tag is closed first.
    /// </summary>
    public void EndElement()
    {
        // This always writes a full end tag. An element with no content becomes <a></a> rather
        // than <a/>, and only an element that had children gets the newline and indent first.
        --m_sp;

        if (m_bInStartTag)
        {
            m_textWriter.Write('>');
            m_bInStartTag = false;
        }
        else if (m_rgfHasChildren[m_sp])
        {
            ClosingForNewElement(true);

            // Clean up
            m_rgfHasChildren[m_sp] = false;
        }

        // Reads the name that the matching StartElement stored at this depth.
        string elementName = m_rgqualifiedNames[m_sp];

        m_textWriter.Write(END_TAG, 0, 2);
        m_textWriter.Write(elementName);
        m_textWriter.Write('>');
    }

    /// <summary>
    /// Writes comment to output.
    /// </summary>
    /// <param name="comment">Comment text.</param>
    public void WriteComment(string comment)
    {
        // The comment text is not escaped. Closing puts it on its own indented line, but the
        // parent is not marked as having children.
        Closing(true);
        m_textWriter.Write(StringTable.GetString2(-231292038));
        m_textWriter.Write(comment);
        m_textWriter.Write(StringTable.GetString2(-231305434));
    }

    /// <summary>
    /// The text is discarded; nothing is written and no state changes.
    /// </summary>
    public void SkipText(string text)
    {
    }

    /// <summary>
    /// Writes a CDATA segment.
    /// </summary>
    /// <param name="text">Value for the CDATA</param>
    public void WriteCData(string text)
    {
        // The text is written verbatim between string-table delimiters. A pending start tag is
        // closed first.
        Closing(true);
        m_textWriter.Write(StringTable.GetString2(-231305416));
        m_textWriter.Write(text);
        m_textWriter.Write(StringTable.GetString2(-231305464));
    }

    /// <summary>
    /// Close the element. An element without content is written
    /// as a self closing element.
    /// </summary>
    public void EndEmptyOrFullElement()
    {
        // An element that got only attributes is still in its start tag and is closed as
        // self-closing. For example, StartElement("a"), then WriteAttribute("x","1"), then this
        // method gives <a x='1'/>. Any text written through the text methods has already closed
        // the start tag, so such elements get a full end tag.
        --m_sp;

        if (m_bInStartTag)
        {
            // We're still in start element, write
            // ending tag and mark bool
            m_textWriter.Write(NS_DECL, 0, NS_DECL.Length);
            m_bInStartTag = false;
            return;
        }

        if (m_rgfHasChildren[m_sp])
        {
            ClosingForNewElement(true);

            m_rgfHasChildren[m_sp] = false;
        }

        string elementName = m_rgqualifiedNames[m_sp];

        m_textWriter.Write(END_TAG, 0, 2);
        m_textWriter.Write(elementName);
        m_textWriter.Write('>');
    }

    /// <summary>
    /// Close the element, optionally encoding the name of the end tag.
    /// An element without content is written as a self closing element.
    /// </summary>
    /// <param name="encodeName">True if the name should be encoded.</param>
    public void EndElementEscaped(bool encodeName)
    {
        // Same as EndEmptyOrFullElement, except that the end tag name can be run through
        // WriteEncodedName to match a start tag written with encodeName.
        --m_sp;

        if (m_bInStartTag)
        {
            m_textWriter.Write(NS_DECL, 0, NS_DECL.Length);
            m_bInStartTag = false;
            return;
        }

        if (m_rgfHasChildren[m_sp])
        {
            ClosingForNewElement(true);

            m_rgfHasChildren[m_sp] = false;
        }

        string elementName = m_rgqualifiedNames[m_sp];

        m_textWriter.Write(END_TAG, 0, 2);
        if (encodeName)
            WriteEncodedName(elementName);
        else
            m_textWriter.Write(elementName);
        m_textWriter.Write('>');
    }

    /// <summary>
    /// Nothing is written when val is unset and ufe.agcl() is true. agcl and ufe.F are evaluated
    /// only when val is int.MinValue, so ufe is read only then. An unset val whose formula equals
    /// the string-table entry gets a fixed replacement text as its value. Otherwise the int
    /// overload writes val or skips it when unset. With no content, the element self-closes.
    /// </summary>
    internal void WriteFormulaElement(string mName, UnitFormulaErr ufe, int val)
    {
        if (val == int.MinValue && ufe.agcl())
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        if (val == int.MinValue && ufe.F == StringTable.GetString2(-231421085))
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteAttribute(StringTable.GetString2(-231423295), val);
        WriteUnitFormulaErrAttributes(ufe);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// The skip test uses string.Empty only, so a null val still produces an element.
    /// WriteNonEmptyAttribute then leaves out its value attribute.
    /// </summary>
    internal void WriteFormulaStringElement(string mName, UnitFormulaErr ufe, string val)
    {
        if (val == string.Empty && ufe.agcl())
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteNonEmptyAttribute(StringTable.GetString2(-231423295), val);
        WriteUnitFormulaErrAttributes(ufe);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// Here the unit/formula/error attributes come before the value attribute;
    /// WriteDoubleValueElement writes them after.
    /// </summary>
    internal void WriteBoolValueElement(string mName, BoolValue val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.Ufe);
        if (val.IsThemed)
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteAttribute(StringTable.GetString2(-231423295), val.Value);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// A themed color writes the fixed replacement text in place of its own value.
    /// </summary>
    internal void WriteColorValueElement(string mName, ColorValue val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.UnitFormula);
        if (val.IsThemed)
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), val.Value);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// The value becomes escaped text content rather than an attribute: Val is used, and Ufev.V is
    /// the fallback when Val is empty. For example, V = "5" with Val empty writes 5, and the second
    /// call skips the empty Val. Because text closes the start tag, this element always ends with a
    /// full end tag.
    /// </summary>
    internal void WriteValueElement(string mName, Value val)
    {
        if (val.IsEmpty())
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.Ufev);
        if (!DiagramValueConverter.IsEmptyString(val.Ufev.V) && DiagramValueConverter.IsEmptyString(val.Val))
            WriteEscapedText(val.Ufev.V);
        WriteEscapedText(val.Val);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// Same fallback as WriteValueElement, but the value is written as an attribute, so the element
    /// self-closes.
    /// </summary>
    internal void WriteValueElementNamed(string mName, Value val)
    {
        if (val.IsEmpty())
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.Ufev);
        if (!DiagramValueConverter.IsEmptyString(val.Ufev.V) && DiagramValueConverter.IsEmptyString(val.Val))
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), val.Ufev.V);
        WriteNonEmptyAttribute(StringTable.GetString2(-231423295), val.Val);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// UnitFormula is null-checked before its formula is compared. The replacement text is used
    /// when the value is themed, or when it is unset with the matching formula. Any other
    /// double.MinValue is dropped by the double overload.
    /// </summary>
    internal void WriteDoubleValueElement(string mName, DoubleValue val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);

        if (val.IsThemed
            || val.UnitFormula != null
            && StringTable.GetString2(-231421085) == val.UnitFormula.F
            && val.Value == double.MinValue)
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteAttribute(StringTable.GetString2(-231423295), val.Value);
        WriteUnitFormulaErrAttributes(val.UnitFormula);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// Unlike the double variant, val.Ufe.F is read without a null check whenever IsThemed is
    /// false, so a non-themed IntValue is expected to carry a Ufe.
    /// </summary>
    internal void WriteIntValueElement(string mName, IntValue val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.Ufe);
        if (val.IsThemed ||
            (StringTable.GetString2(-231421085) == val.Ufe.F
            && val.Value == int.MinValue))
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteAttribute(StringTable.GetString2(-231423295), val.Value);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// val.Length is read directly, so val must not be null; an empty string writes nothing.
    /// </summary>
    internal void WriteStringElement(string mName, string val)
    {
        if (val.Length == 0)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteNonEmptyAttribute(StringTable.GetString2(-231423295), val);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// StrValue writes its unit/formula/error attributes before the value, and an empty Value is
    /// omitted by WriteNonEmptyAttribute.
    /// </summary>
    internal void WriteStrValueElement(string mName, StrValue val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.Ufe);
        WriteNonEmptyAttribute(StringTable.GetString2(-231423295), val.Value);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// adhu() decides whether the date is left out. Otherwise it is formatted with FormatLocalDate.
    /// </summary>
    internal void WriteDateValueElement(string mName, DateValue val)
    {
        if (val.adhu())
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mName);
        WriteUnitFormulaErrAttributes(val.Ufe);
        WriteNonEmptyAttribute(StringTable.GetString2(-231423295), DiagramValueConverter.FormatLocalDate(val.Value));
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// The enum is cast to Int32 so the int overload formats it, and a value equal to int.MinValue
    /// would be skipped there.
    /// </summary>
    internal void WriteArrowSizeElement(string mNAME, ArrowSize val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mNAME);
        WriteUnitFormulaErrAttributes(val.Ufe);
        if (val.IsThemed)
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteAttribute(StringTable.GetString2(-231423295), (Int32)val.Value);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// Same pattern as WriteArrowSizeElement, applied to LinePattern.
    /// </summary>
    internal void WriteLinePatternElement(string mNAME, LinePattern val)
    {
        if (val.IsDefault)
            return;

        StartElement(StringTable.GetString2(-231303319));
        WriteNonEmptyAttribute(StringTable.GetString2(-231419542), mNAME);
        WriteUnitFormulaErrAttributes(val.Ufe);
        if (val.IsThemed)
            WriteNonEmptyAttribute(StringTable.GetString2(-231423295), StringTable.GetString2(-231423256));
        else
            WriteAttribute(StringTable.GetString2(-231423295), (Int32)val.Value);
        EndEmptyOrFullElement();
    }

    /// <summary>
    /// Writes up to three attributes (unit, formula, error), each only when non-empty, into the
    /// currently open start tag. It must therefore run before the element's content or end call. A
    /// null argument writes nothing.
    /// </summary>
    internal void WriteUnitFormulaErrAttributes(UnitFormulaErr f)
    {
        if (f == null)
            return;

        string qn = DiagramValueConverter.FormatMeasureConst(f.Unit);
        if (!DiagramValueConverter.IsEmptyString(qn))
            WriteNonEmptyAttribute(StringTable.GetString2(-231363663), DiagramValueConverter.FormatMeasureConst(f.Unit));
        if (!DiagramValueConverter.IsEmptyString(f.F))
            WriteNonEmptyAttribute(StringTable.GetString2(-231342403), f.F);
        if (!DiagramValueConverter.IsEmptyString(f.Err))
            WriteNonEmptyAttribute(StringTable.GetString2(-231412528), f.Err);
    }

    /// <summary>
    /// A fixed string-table text is written as is, with no start-tag closing and no change to the
    /// element stack.
    /// </summary>
    public void WriteRawEnd()
    {
        m_textWriter.Write(StringTable.GetString2(-231305470));
    }

    /// <summary>
    /// One of two string-table texts is written, followed by a newline when indenting. A pending
    /// start tag is not closed first.
    /// </summary>
    public void WriteBoolLiteral(bool bRes1)
    {
        if (bRes1)
        {
            m_textWriter.Write(StringTable.GetString2(-231305225));
        }
        else
        {
            m_textWriter.Write(StringTable.GetString2(-231305291));
        }
        if (m_formatting == XmlFormatting.Indented)
        {
            m_textWriter.WriteLine();
        }
    }

    /// <summary>
    /// Writes a newline only in Indented mode.
    /// </summary>
    public void WriteLineIfIndented()
    {
        if (m_formatting == XmlFormatting.Indented)
        {
            m_textWriter.WriteLine();
        }
    }

    /// <summary>
    /// Writes raw XML. the element is already pre-formatted
    /// and correctly terminated.
    /// </summary>
    /// <param name="xml">xml to write to the output.</param>
    public void WriteRawMarkup(string xml)
    {
        // Closing ignores its argument, so the start tag is always closed and indented. The markup
        // is neither escaped nor tracked: the parent is not marked as having children and nothing
        // is pushed.
        Closing(xml != null && xml != string.Empty && xml[0] == '<');
        m_textWriter.Write(xml);
    }

    /// <summary>
    /// Flushes the output.
    /// </summary>
    public void Flush()
    {
        // Pushes buffered text to the underlying writer without closing it.
        m_textWriter.Flush();
    }

    /// <summary>Closes the underlying stream/file.</summary>
    public void Close()
    {
        // Closes the TextWriter. For the Stream and file constructors this also releases the
        // stream or file.
        m_textWriter.Close();
    }

    /// <summary>
    /// Writes a processing instruction.
    /// </summary>
    /// <param name="target">Target of the instruction.</param>
    /// <param name="data">Data of the instruction.</param>
    public void WriteProcessingInstruction(string target, string data)
    {
        // A pending start tag is not closed, so this is only well formed before the root element.
        // A null data argument leaves just the target and a space.
        m_textWriter.Write(StringTable.GetString2(-231469180));
        m_textWriter.Write(target);
        m_textWriter.Write(' ');
        if (data != null)
        {
            m_textWriter.Write(data);
        }
        m_textWriter.Write(StringTable.GetString2(-231305621));
    }

    /// <summary>
    /// Encodes a name by copying runs of plain chars. i marks the start of the not-yet-written run;
    /// when a char needs replacing, chars[i..idx) is flushed, the replacement written and i set to
    /// idx+1. For example, "a b": "a" is flushed at the space, then the string-table prefix, the
    /// space's code formatted by ValueFormatter.FormatIntStyleFive and '_' are written, and "b" is
    /// flushed after the loop.
    /// </summary>
    private void WriteEncodedName(String text)
    {
        if (text == null)
            return;

        char[] chars = text.ToCharArray();
        int i = 0;
        char c = '\0';
        for (int idx = 0; idx < chars.Length; idx++)
        {
            c = chars[idx];
            switch (c)
            {
                case '\n' :
                case '\r' :
                case ' ' :
                case '"' :
                case '&' :
                case '\'' :
                case '(' :
                case ')' :
                case '.' :
                case '/' :
                case '<' :
                case '>' :
                case '?' :
                case '\\':
                {
                    if ( idx - i > 0 )
                        m_textWriter.Write(chars, i, idx - i);
                    m_textWriter.Write(StringTable.GetString2(-231305614));
                    m_textWriter.Write(ValueFormatter.FormatIntStyleFive((int)c));
                    m_textWriter.Write('_');
                    i = idx + 1;
                    break;
                }

                // A colon is encoded only when it is the last char; an inner colon stays as a
                // prefix separator.
                case ':' :
                {
                    // Only a trailing colon is encoded.
                    if ( idx == chars.Length - 1 )
                    {
                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        m_textWriter.Write(StringTable.GetString2(-231305614));
                        m_textWriter.Write(ValueFormatter.FormatIntStyleFive((int)c));
                        m_textWriter.Write('_');
                        i = idx + 1;
                    }
                    break;
                }

                // idx + 6 < Length guarantees the seven chars of _xHHHH_. When all four middle
                // chars are hex digits, only the leading underscore is replaced and the rest is
                // copied as is.
                case '_':
                {
                    //  _x0000_ is only matched.
                    if ( m_useCharacterEntityReferences && idx + 6 < chars.Length
                        && chars[idx + 1] == 'x' && chars[idx + 6] == '_' )
                    {
                        // check for 4 byte hex
                        bool bHex = true;
                        for ( int n = idx + 2; n < idx + 6; n++ )
                        {
                            char val = chars[n];
                            if ( !EntityCodec.IsHexDigit(val) )
                            {
                                bHex = false;
                                break;
                            }
                        }

                        if ( bHex )
                        {
                            if ( idx - i > 0 )
                                m_textWriter.Write(chars, i, idx - i);
                            m_textWriter.Write(StringTable.GetString2(-231305604));
                            i = idx + 1;
                        }
                    }
                    break;
                }

                // Chars whose map byte lacks 0x80 are replaced. Here the entity-reference mode is
                // checked before the surrogate case, so in that mode a high surrogate is encoded
                // on its own instead of being copied with its pair.
                default :
                {
                    if ( (m_rgByteMap[c] & 0x80) == 0 )
                    {
                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);

                        if ( m_useCharacterEntityReferences )
                        {
                            m_textWriter.Write(StringTable.GetString2(-231305614));
                            m_textWriter.Write(ValueFormatter.FormatIntStyleFive((int)c));
                            m_textWriter.Write('_');
                        }
                        else if ( (idx + 1 < chars.Length)
                            && (c >= 0xd800 && c <= 0xdbff) )
                        {
                            // Surrogate pair, written as is.
                            m_textWriter.Write(c);
                            // The next char is copied without checking that it is a low surrogate,
                            // and the loop resumes after it.
                            idx++;
                            m_textWriter.Write(chars[idx]);
                        }
                        else
                        {
                            m_textWriter.Write(StringTable.GetString2(-231305653));
                            m_textWriter.Write(ValueFormatter.FormatIntStyleFive((int)c));
                            m_textWriter.Write(';');
                        }

                        i = idx + 1;
                    }
                    break;
                }
            }
        }

        // Flushes the tail run that followed the last replacement.
        if ( i < chars.Length )
            m_textWriter.Write(chars, i, chars.Length - i);
    }

    /// <summary>
    /// Without bKeepAmpersand, '&amp;' is always escaped.
    /// </summary>
    private void WriteEscaped(String text, bool bAttribute)
    {
        WriteEscaped(text, bAttribute, false);
    }

    /// <summary>
    /// Escapes text by the same run-copy method as WriteEncodedName: chars whose map byte has 0x80
    /// set stay in the pending run. Newlines, carriage returns and both quote chars are replaced
    /// only in attributes, '&amp;' unless bKeepAmpersand, and '&lt;' and '&gt;' always. For
    /// example, "a&lt;b" flushes "a", writes the '&lt;' replacement, sets i to 2, and then "b" is
    /// flushed after the loop.
    /// </summary>
    private void WriteEscaped(String text, bool bAttribute, bool bKeepAmpersand)
    {
        if (text == null)
            return;

        char[] chars = text.ToCharArray();
        int i = 0;
        char c = '\0';
        for (int idx = 0; idx < chars.Length; idx++)
        {
            if ((m_rgByteMap[(c = chars[idx])] & 0x80) == 0)
            {
                switch (c)
                {
                    case '\n':
                    {
                        // Leaving i unchanged keeps the char in the pending run, so it is written
                        // as is.
                        if (!bAttribute )
                            continue;

                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        if ( m_useCharacterEntityReferences )
                            m_textWriter.Write(StringTable.GetString2(-231431227));
                        else
                            m_textWriter.Write(StringTable.GetString2(-231305635));
                        i = idx + 1;
                        continue;
                    }
                    case '\r':
                    {
                        if (!bAttribute )
                            continue;

                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        if ( m_useCharacterEntityReferences )
                            m_textWriter.Write(StringTable.GetString2(-231468259));
                        else
                            m_textWriter.Write(StringTable.GetString2(-231305684));
                        i = idx + 1;
                        continue;
                    }
                    case '\"':
                    {
                        if (!bAttribute )
                            continue;

                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        m_textWriter.Write(StringTable.GetString2(-231433990));
                        i = idx + 1;
                        continue;
                    }
                    case '&':
                    {
                        if (bKeepAmpersand )
                            continue;

                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        m_textWriter.Write(StringTable.GetString2(-231438978));
                        i = idx + 1;
                        continue;
                    }

                    case '\'':
                    {
                        if (!bAttribute )
                            continue;

                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        m_textWriter.Write(StringTable.GetString2(-231469901));
                        i = idx + 1;
                        continue;
                    }
                    
                    case '<':
                    {
                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        m_textWriter.Write(StringTable.GetString2(-231431409));
                        i = idx + 1;
                        continue;
                    }

                    case '>':
                    {
                        if ( idx - i > 0 )
                            m_textWriter.Write(chars, i, idx - i);
                        m_textWriter.Write(StringTable.GetString2(-231431422));
                        i = idx + 1;
                        continue;
                    }

                    case '_':
                    {
                        //  _x0000_ is only matched.
                        if ( m_useCharacterEntityReferences && idx + 6 < chars.Length
                            && chars[idx + 1] == 'x' && chars[idx + 6] == '_' )
                        {
                            // check for 4 byte hex
                            bool bHex = true;
                            for ( int n = idx + 2; n < idx + 6; n++ )
                            {
                                char val = chars[n];
                                if ( !EntityCodec.IsHexDigit(val) )
                                {
                                    bHex = false;
                                    break;
                                }
                            }

                            if ( bHex )
                            {
                                if ( idx - i > 0 )
                                    m_textWriter.Write(chars, i, idx - i);
                                m_textWriter.Write(StringTable.GetString2(-231305604));
                                i = idx + 1;
                            }
                        }
                        continue;
                    }
                }

                // Reached for flagged chars not listed in the switch.
                if (idx - i > 0)
                    m_textWriter.Write(chars, i, idx - i);

                // Here a high surrogate with a following char is copied as a pair before the
                // entity-reference mode is considered, the reverse of WriteEncodedName.
                if ( (idx + 1 < chars.Length)
                    && (c >= 0xd800 && c <= 0xdbff) )
                {
                    // Surrogate pair, written as is.
                    m_textWriter.Write(c);
                    idx++;
                    m_textWriter.Write(chars[idx]);
                }
                else if ( m_useCharacterEntityReferences )
                {
                    m_textWriter.Write(StringTable.GetString2(-231305614));
                    m_textWriter.Write(ValueFormatter.FormatIntStyleFive((int)c));
                    m_textWriter.Write('_');
                }
                else
                {
                    m_textWriter.Write(StringTable.GetString2(-231305653));
                    m_textWriter.Write(ValueFormatter.FormatIntStyleFive((int)c));
                    m_textWriter.Write(';');
                }
                
                i = idx + 1;
            }
        }

        // Writes whatever remains after the last replaced char.
        if ( i < chars.Length )
            m_textWriter.Write(chars, i, chars.Length - i);
    }

    private void Init()
    {
        // 384 spaces match the stack arrays, so indent never runs past the buffer within the depth
        // limit.
        m_rgchIndent = new char[384];
        ObjectHelper.Fill(m_rgchIndent, 0, 384, ' ');

        m_bInStartTag = false;
        m_rgfHasChildren = new bool[384];
        m_rgqualifiedNames = new String[384];
        m_sp = 0;
        // Output is unindented until SetFormatting(Indented) is called.
        m_formatting = XmlFormatting.None;

        // Bad idea to concurrently deal with shared byte map.
        if ( !m_bByteMapLoaded )
        {
            // Double-checked locking on the static array itself. The flag is set only after the
            // copy, so a thread that sees it true reads a filled map. The resource must not exceed
            // 65536 bytes or Array.Copy throws.
            lock(m_rgByteMap)
            {
                if ( !m_bByteMapLoaded )
                {
                    Byte[] byTemp = EmbeddedResources.ReadEmbeddedBytesCopy();
                    Array.Copy(byTemp, 0, m_rgByteMap, 0, byTemp.Length);
                    m_bByteMapLoaded = true;
                }
            }
        }
    }

    public XmlFormatting GetFormatting()
    {
        return m_formatting;
    }

    public void SetFormatting(XmlFormatting value)
    {
        m_formatting = value;
    }

    public char GetIndentChar()
    {
        // The indent char is read from the first slot only.
        return m_rgchIndent[0];
    }

    public void SetIndentChar(char value)
    {
        // Only the first 256 slots are refilled, so indentation deeper than 256 levels keeps the
        // previous char.
        ObjectHelper.Fill(m_rgchIndent, 0, 256, value);
    }

    public bool GetEscapeInvalidChars()
    {
        return m_useCharacterEntityReferences;
    }

    public void SetEscapeInvalidChars(bool value)
    {
        m_useCharacterEntityReferences = value;
    }

    public int GetIndentLevelStep()
    {
        // Always 1, and the setter ignores its argument, so each level indents by exactly one
        // char.
        return 1;
    }

    public void SetIndentLevelStep(int value)
    {
    }

    public bool IsIndentAllowed()
    {
        // Always true, and SetIndentAllowed has no effect.
        return true;
    }

    public void SetIndentAllowed(bool value)
    {
    }
}
