/*
 * Wraps a pull parser over an XML stream and offers cursor-style navigation plus typed reads of
 * attributes and node values. The constructor rewinds the stream and puts the parser on the first
 * content node. Callers then loop on FindElement to visit what lies inside a named element, read
 * attributes of the current element, and call SkipElement to pass over subtrees they do not
 * handle. GetAttribute ends with MoveToRoot, the same call FindElement and SkipElement start with.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class XmlRecordReader
{
    private readonly PullParser parser;//XML Reader

    public XmlRecordReader(Stream stream)
    {
        // Setting Position needs a seekable stream; a non-seekable one throws
        // NotSupportedException.
        stream.Position = 0;
        parser = EncodingDetector2.CreateParser(stream);
        parser.MoveToContent();
    }

    public bool FindElement(string name)
    {
        return this.FindElement(name, ReadOptions.None);
    }//FindElement

    /// <summary>
    /// Returns true at the next start tag of any name, nested ones included, and at text or
    /// whitespace only when node asks for it; returns false at the end tag named ccm, when the
    /// current element named ccm is empty, or at end of input.
    /// </summary>
    public bool FindElement(string ccm, ReadOptions node)
    {
        this.parser.MoveToRoot();

        // An empty element has no end tag, so without this check the reads below would run past it
        // into later siblings.
        while (IsEmptyElement() && CurrentElementName() == ccm)
        {
            return false;
        }
        while (parser.Read())
        {
            switch (parser.NodeType())
            {
                case XmlNodeType.Element:
                    {
                        return true;
                    }
                case XmlNodeType.EndElement:
                    {
                        if (this.IsEndElementNamed(ccm))
                        {
                            return false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                case XmlNodeType.Text:
                    {
                        if ((ReadOptions.IncludeText & node) != 0)
                        {
                            return true;
                        }
                        break;
                    }
                case XmlNodeType.SignificantWhitespace:
                    {
                        if ((ReadOptions.IncludeSignificantWhitespace & node) != 0)
                        {
                            return true;
                        }
                        break;
                    }
                case XmlNodeType.Whitespace:
                    {
                        if ((ReadOptions.IncludeWhitespace & node) != 0)
                        {
                            return true;
                        }
                        break;
                    }
                case XmlNodeType.Attribute:
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }//switch
        }//while

        return false;
    }//FindElement

    public void SkipElement()
    {
        
        this.parser.MoveToRoot();
        // An empty element has no end tag for the loop below to stop at, so it returns at once.
        if (this.IsEmptyElement())
        {
            return;
        }
        string name = this.CurrentElementName();
        while (!this.IsEndElementNamed(name))
        {
            this.parser.Read();
            if (parser.NodeType() == XmlNodeType.Element)
            {
                parser.Skip();
            }
        }
    }

    public bool IsEndElementNamed(string name)
    {
        return parser.NodeType() == XmlNodeType.EndElement && CurrentElementName() == name;
    }

    /// <summary>
    /// Returns the value of the first attribute whose Name equals name, or default1 when none
    /// matches; MoveToRoot runs in both cases.
    /// </summary>
    public string GetAttribute(string name, string default1)
    {
        string tmp = default1;
        while (this.parser.MoveToNextAttribute())
        {
            if (this.CurrentElementName() == name)
            {
                tmp = this.parser.Value();
                break;
            }
        }//while
        this.parser.MoveToRoot();
        return tmp;
    }

    public int GetAttributeInt(string p, int default1)
    {
        string t = this.GetAttribute(p, null);

        if (t == null)
        {
            return default1;
        }


        // default1 applies only when the attribute is missing; present text always goes through
        // ValueFormatter.
        return ValueFormatter.ParseIntRounded(t);
    }

    public double GetAttributeDouble(string p, double default1)
    {
        string t = this.GetAttribute(p, null);

        if (t == null)
        {
            return default1;
        }

        return ValueFormatter.ParseDoubleOrZero(t);
    }

    public bool GetAttributeBool(string ccm, bool default1)
    {
        string t = this.GetAttribute(ccm, null);

        if (t == null)
        {
            return default1;
        }

        return IsTrueValue(t);
    }

    private bool IsTrueValue(string value)
    {
        // Exact, case-sensitive match: "true", "1" and "yes" give true, anything else, such as
        // "True" or "0", gives false.
        return value == "true" || value == "1" || value == "yes";
    }

    public Guid GetAttributeGuid(string ccm, Guid default1)
    {
        string t = this.GetAttribute(ccm, null);

        if (t == null)
        {
            return default1;
        }

        // Guid's string constructor throws FormatException on text it cannot parse; default1
        // covers only a missing attribute.
        return new Guid(t);
    }

    public bool Read()
    {
        return parser.MoveToRoot();
    }

    public bool HasMoreText()
    {
        // Stops on the first attribute whose local name is not Item and leaves the parser there,
        // since it does not call MoveToRoot.
        while (parser.MoveToNextAttribute())
        {
            if (parser.LocalName() != "Item")
            {
                return true;
            }
        }

        return false;
    }

    public string ReadText()
    {
        return parser.ReadTagName();
    }

    public int ReadInt()
    {
        return ValueFormatter.ParseIntRounded(this.ReadText());
    }

    public bool ReadBool()
    {
        return ValueFormatter.ParseBool(this.ReadText());
    }

    public string ReadStringAndAdvance()
    {
        string text = parser.GetInnerXml();
        // After taking the inner XML, it steps past text and whitespace nodes so the parser rests
        // on the next node that is neither.
        while (parser.NodeType() == XmlNodeType.Whitespace ||
            parser.NodeType() == XmlNodeType.Text)
        {
            parser.Read();
        }
        return text;
    }

    public string CurrentName()
    {
        return parser.LocalName();
    }

    public string CurrentElementName()
    {
        return parser.Name();
    }

    private bool IsEmptyElement()
    {
        return parser.IsEmpty();
    }

    public string CurrentText()
    {
        return this.parser.Value();
    }//CurrentText

    /// <summary>
    /// Parses the Value of whatever node the parser is on, such as an attribute reached by
    /// HasMoreText.
    /// </summary>
    public int CurrentInt()
    {
        return ValueFormatter.ParseIntRounded(this.CurrentText());
    }//CurrentInt

    public double CurrentDouble()
    {
        return ValueFormatter.ParseDoubleOrZero(this.CurrentText());
    }

    internal bool IsCurrentTrue()
    {
        return IsTrueValue(this.CurrentText());
    }
}
