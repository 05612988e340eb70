/*
 * Wraps an XmlTextReader in a forward-only cursor that reports element positions and reads
 * attributes and text with fixed conversions. Both constructors place the reader on the first
 * content node. SeekElement steps to the next element, or to wanted text and white-space nodes,
 * and returns false once it meets the end tag of the named parent. SkipElement jumps past the
 * current element. Attribute getters scan the current element's attributes and then return to the
 * element, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1572
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CA2211
#pragma warning disable CA2231
#pragma warning disable CS8613 
#pragma warning disable CA2227 
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8604
#pragma warning disable CS8625
internal class XmlCursor
{
    private readonly XmlTextReader reader;
    public XmlCursor(global::System.IO.Stream stream)
    {
        // Rewinds the stream so that parsing starts at its first byte even if it was read before;
        // this needs a seekable stream.
        stream.Position = 0;
        this.reader = XmlHelper.CreateXmlReader(stream);
        this.reader.MoveToContent();
    }
    public XmlCursor(string fileName, Dictionary<string, string> namespaceDictionary)
    {
        this.reader = XmlHelper.CreateXmlReader(fileName, namespaceDictionary);
        this.reader.MoveToContent();
    }
    public bool FindElement(string nodeName)
    {
        return this.SeekElement(nodeName, XmlReadOptions.None);
    }
    public bool SeekElement(string nodeName, XmlReadOptions options)
    {
        this.reader.MoveToElement();
        // An empty element with the given name has no end tag and no content, so there is nothing
        // to find inside it.
        if (this.IsEmptyElement() && this.GetLocalName() == nodeName)
        {
            return false;
        }
        while (this.reader.Read())
        {
            switch (this.reader.NodeType)
            {
                case global::System.Xml.XmlNodeType.Text:
                {
                    if ((options & XmlReadOptions.Text) != XmlReadOptions.None)
                    {
                        return true;
                    }
                    break;
                }
                case global::System.Xml.XmlNodeType.Whitespace:
                {
                    if ((options & XmlReadOptions.Whitespace) != XmlReadOptions.None)
                    {
                        return true;
                    }
                    break;
                }
                case global::System.Xml.XmlNodeType.SignificantWhitespace:
                {
                    if ((options & XmlReadOptions.SignificantWhitespace) != XmlReadOptions.None)
                    {
                        return true;
                    }
                    break;
                }
                // Any element stops the search, not only one called nodeName; the name serves only
                // to recognize the closing tag. For <a><b/></a> searched inside a, the first call
                // stops on b, and the next reads </a> and returns false.
                case global::System.Xml.XmlNodeType.Element:
                {
                    return true;
                }
                case global::System.Xml.XmlNodeType.EndElement:
                {
                    if (this.IsEndElementNamed(nodeName))
                    {
                        return false;
                    }
                    break;
                }
            }
        }
        return false;
    }
    public void SkipElement()
    {
        this.reader.MoveToElement();
        if (this.IsEmptyElement())
        {
            return;
        }
        string nodeName = this.GetLocalName();
        // Reads forward, skipping whole nested elements, until the end tag carrying this element's
        // own name is the current node.
        while (!this.IsEndElementNamed(nodeName))
        {
            this.reader.Read();
            while (this.reader.NodeType == global::System.Xml.XmlNodeType.Element)
            {
                this.reader.Skip();
            }
        }
    }
    public bool IsEndElementNamed(string nodeName)
    {
        return this.reader.NodeType == global::System.Xml.XmlNodeType.EndElement && this.GetLocalName() == nodeName;
    }
    public string GetAttributeValue(string attrName, string defaultValue)
    {
        string value = defaultValue;
        // Scans from the current attribute onward and takes the first local-name match, ignoring
        // prefixes; when none is found, defaultValue is returned.
        while (this.reader.MoveToNextAttribute())
        {
            if (this.GetLocalName() == attrName)
            {
                value = this.reader.Value;
                break;
            }
        }
        // Returns to the element so that later lookups scan its attributes from the start.
        this.reader.MoveToElement();
        return value;
    }
    public int GetAttributeInt(string attrName, int defaultValue)
    {
        string value = this.GetAttributeValue(attrName, null);
        if (value == null)
        {
            return defaultValue;
        }
        return ValueConverter5.ParseRoundedInt(value);
    }
    public double GetAttributeDouble(string attrName, double defaultValue)
    {
        string value = this.GetAttributeValue(attrName, null);
        if (value == null)
        {
            return defaultValue;
        }
        return ValueConverter5.ParseDoubleOrZero(value);
    }
    public bool GetAttributeBool(string attrName, bool defaultValue)
    {
        string value = this.GetAttributeValue(attrName, null);
        if (value == null)
        {
            return defaultValue;
        }
        return XmlCursor.ParseBoolString(value);
    }
    /// <summary>
    /// Exact, case-sensitive comparison with three accepted strings; anything else, null included,
    /// gives false.
    /// </summary>
    private static bool ParseBoolString(string value)
    {
        if (!(value == StringDecoder2.GetString(1580726572)))
        {
            if (!(value == StringDecoder2.GetString(1580669102)))
            {
                if (!(value == StringDecoder2.GetString(1580719090)))
                {
                    return false;
                }
            }
        }
        return true;
    }
    public Guid GetAttributeGuid(string attrName, Guid defaultValue)
    {
        string value = this.GetAttributeValue(attrName, null);
        if (value == null)
        {
            return defaultValue;
        }
        // A present but malformed value makes the Guid constructor throw FormatException instead
        // of yielding the default.
        return new Guid(value);
    }
    public bool MoveToElementAttributes()
    {
        return this.reader.MoveToElement();
    }
    public bool HasNonNamespaceAttribute()
    {
        // Stops on the first attribute whose prefix differs from the given one and leaves the
        // reader there, unlike the attribute getters.
        while (this.reader.MoveToNextAttribute())
        {
            if (this.reader.Prefix != StringDecoder2.GetString(1580712287))
            {
                return true;
            }
        }
        return false;
    }
    public string ReadText()
    {
        return this.reader.ReadString();
    }
    public int ReadInt()
    {
        return ValueConverter5.ParseRoundedInt(this.ReadText());
    }
    public bool ReadBool()
    {
        return ValueConverter5.ParseBool(this.ReadText());
    }
    public string ReadOuterXmlAndAdvance()
    {
        string value = this.reader.ReadOuterXml();
        // ReadOuterXml leaves the reader after the element; any white space and text that follow
        // are stepped over so the reader rests on the next other node or the end.
        while (this.reader.NodeType == global::System.Xml.XmlNodeType.Whitespace || this.reader.NodeType == global::System.Xml.XmlNodeType.Text)
        {
            this.reader.Read();
        }
        return value;
    }
    public string GetPrefix()
    {
        return this.reader.Prefix;
    }
    public string GetLocalName()
    {
        return this.reader.LocalName;
    }
    private bool IsEmptyElement()
    {
        return this.reader.IsEmptyElement;
    }
    public string GetValue()
    {
        return this.reader.Value;
    }
    public int GetValueInt()
    {
        return ValueConverter5.ParseRoundedInt(this.GetValue());
    }
    public double GetValueDouble()
    {
        return ValueConverter5.ParseDoubleOrZero(this.GetValue());
    }
    internal virtual bool GetBoolValue()
    {
        return XmlCursor.ParseBoolString(GetValue());
    }
    public int GetValueUint()
    {
        // Keeps the low 32 bits of the parsed long and casts them to int: 4294967295 becomes -1
        // and 4294967296 becomes 0.
        return (int)(ValueConverter5.ParseLong(this.reader.Value) & 0xffffffffL);
    }
    public string GetNamespaceUri()
    {
        return this.reader.NamespaceURI;
    }
}
#pragma warning restore CS1591
