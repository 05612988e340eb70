internal sealed class NumericTag : LabeledIntToken
{
    public NumericTag() : base(1, StringTable.GetString2(-231465529), 1073742043)
    {
    }

    protected override byte TypeCode()
    {
        return 122;
    }
}
/// <summary>
/// 	Converts between degrees and radians, and from millimeters to inches.
/// </summary>
internal sealed class UnitConverter3
{
    private UnitConverter3()
    {
    }

    /// <summary>
    /// Converts a value from degrees to radians.
    /// </summary>
    /// <param name="degrees">A double value representing degrees</param>
    /// <returns>A double value representing radians</returns>
    public static double ToRadians(double degrees)
    {
        // For example, 180 degrees gives PI.
        return System.Math.PI / 180 * degrees;
    }

    /// <summary>
    /// Converts a value from radians to degrees.
    /// </summary>
    /// <remarks>
    /// The radian value (2 * PI) is equivalent conceptually to 360 degrees.
    /// </remarks>
    /// <param name="radians">A double value representing radians</param>
    /// <returns>
    /// A double value representing degrees
    /// </returns>
    public static double ToDegrees(double radians)
    {
        return 180 / System.Math.PI * radians;
    }

    /// <summary>
    /// Converts millimeters to inches using the constant ratio 25.4 mm / in.
    /// </summary>
    /// <param name="millimeters">A length in millimeters.</param>
    /// <returns>The length in inches.</returns>
    public static double MillimetersToInches(double millimeters)
    {
        // For example, 50.8 mm gives 2 inches.
        return millimeters / 25.4;
    }
}
internal sealed class EncodedBufferReader : NamedStringRecord
{
    public EncodedBufferReader(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448408), 1073742019)
    {
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public EncodedBufferReader() : base(StringTable.GetString2(-231448408), 1073742019)
    {
    }
}

/// <summary>
/// Provides the system Function ASIN( ) [i.e. arcsine or inverse sin function].
/// </summary>
internal sealed class ArcSineFunction : ISampleReader
{
    public ArcSineFunction()
    {
    }

    /// <summary>
    /// Provides the system function ASIN( ) [i.e. inverse/arc-sin function].
    /// </summary>
    /// <param name="arguments">The arguments; the first one is used.</param>
    /// <param name="count">The number of arguments.</param>
    /// <returns>The arcsine of the first argument.</returns>
    public double ComputeWeightedSum(double[] arguments, int count)
    {
        // Only the first argument is used. Math.Asin returns NaN for values outside the range -1
        // to 1.
        return System.Math.Asin(arguments[0]);
    }

    /// <summary>
    /// Confirms that the correct number of arguments was passed to the ASIN( ) function.
    /// </summary>
    /// <param name="argumentCount">The number of arguments.</param>
    /// <returns>True if exactly one argument was passed.</returns>
    public bool HasSample(int argumentCount)
    {
        return argumentCount == 1;
    }

    /// <summary>
    /// Returns the identifier for this Function.
    /// </summary>
    /// <returns>The identifier.</returns>
    public string GetLabel()
    {
        return StringTable.GetString2(-231421108);
    }
}
/// <summary>
/// Reads XML streams and provides methods for discovering their status and extracting
/// their content.
/// </summary>
internal sealed class TokenStreamReader : DisposableBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PullParser reader;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Hashtable foreignData;

    /// <summary>
    /// This class does not implement a public parameterless constructor.
    /// </summary>
    private TokenStreamReader()
    {
    }

    /// <summary>
    /// Initialise a new instance of this class.
    /// </summary>
    /// <param name="stream">An XML stream.</param>
    /// <param name="detectEncoding">If true, detect the encoding of the
    /// stream; otherwise UTF-8 is used.</param>
    public TokenStreamReader(System.IO.Stream stream, bool detectEncoding)
    {
        if (detectEncoding)
        {
            // determine the XML encoding
            System.Text.Encoding encoding = EncodingDetector2.DetectEncoding(stream);
            // Detecting the encoding reads from the stream, so it is rewound before parsing. The
            // stream must therefore support seeking.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            reader = new PullParser(stream, encoding);
        }
        else
        {
            reader = new PullParser(stream, System.Text.Encoding.UTF8);
        }

        // Literal mode starts as None, so HasContent is false until SetMode(true) is called.
        reader.SetLiteralMode(LiteralState.None);
    }

    /// <summary>
    /// Initialise a new instance of this class with a table of foreign data.
    /// </summary>
    /// <param name="stream">An XML stream.</param>
    /// <param name="foreignDataTable">The foreign data by relationship id.</param>
    /// <param name="detectEncoding">If true, detect the encoding of the stream.</param>
    public TokenStreamReader(System.IO.Stream stream, System.Collections.Hashtable foreignDataTable, bool detectEncoding) : this(stream, detectEncoding)
    {
        foreignData = foreignDataTable;
    }

    /// <summary>
    /// Indicates whether the current element has attributes.
    /// </summary>
    public bool IsEmptyElement()
    {
        return reader.HasAttributes();
    }

    /// <summary>
    /// Indicates whether the current element is empty.
    /// </summary>
    public bool IsAtEnd()
    {
        return reader.IsEmpty();
    }

    public bool HasContent()
    {
        return reader.GetLiteralMode() != LiteralState.None;
    }

    public void SetMode(bool validateEncoding)
    {
        reader.SetLiteralMode(validateEncoding ? LiteralState.ValidateEncoding : LiteralState.None);
    }

    /// <summary>
    /// Moves forward to the next element with the given name.
    /// </summary>
    /// <param name="name">The name of the element to search for.</param>
    /// <returns>True if the element exists. False otherwise.</returns>
    public bool SkipToElement(string name)
    {
        // The reader only moves forward. When no element has the name, the reader ends up at the
        // end of the stream.
        while (reader.Read())
        {
            if (reader.NodeType() == XmlNodeType.Entity)
            {
                if (reader.Name() == name)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Moves to the next element and appends its name to the result.
    /// </summary>
    /// <param name="result">Receives the element name.</param>
    /// <param name="resetPosition">Resets the reader first and examines the current node if true.</param>
    /// <returns>True if an element was found. False otherwise.</returns>
    public bool ReadTextContent(TokenReader result, bool resetPosition)
    {
        if (resetPosition)
        {
            reader.Rewind();
        }

        // When resetPosition is true, the current node is examined before the first Read. The flag
        // is then cleared so that later passes advance.
        while (resetPosition || reader.Read())
        {
            if (reader.NodeType() == XmlNodeType.Entity)
            {
                result.Append(reader.Name());
                return true;
            }

            resetPosition = false;
        }

        return false;
    }


    /// <summary>
    /// Moves to the next element and appends its name to the result.
    /// </summary>
    /// <param name="result">Receives the element name.</param>
    /// <returns>True if an element was found. False otherwise.</returns>
    public bool ReadText(TokenReader result)
    {
        return ReadTextContent(result, false);
    }


    /// <summary>
    /// Reads the next element name or text inside the named element.
    /// </summary>
    /// <param name="isText">Set to true for text and false for an element name.</param>
    /// <param name="result">Receives the name or text.</param>
    /// <param name="name">The name of the enclosing element.</param>
    /// <returns>True if something was read. False otherwise.</returns>
    public bool ReadValueUntil(OptionalFlag isText, TokenReader result, string name)
    {
        bool found = false;

        // An empty element with the given name has no content, so nothing is read.
        if (CanReadElement(name))
        {
            while (reader.Read())
            {
                if (reader.NodeType() == XmlNodeType.Entity)
                {
                    result.Append(reader.Name());
                    isText.SetValue(false);
                    found = true;
                    break;
                }
                else if (reader.NodeType() == XmlNodeType.Text)
                {
                    result.Append(reader.Value());
                    isText.SetValue(true);
                    found = true;
                    break;
                }
                else if (reader.NodeType() == XmlNodeType.EndElement && reader.Name() == name)
                {
                    found = false;
                    break;
                }
            }
        }
        return found;
    }

    public bool ReadValueOrText(OptionalFlag isText, TokenReader result)
    {
        bool found = false;
        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Entity)
            {
                result.Append(reader.Name());
                isText.SetValue(false);
                found = true;
            }
            else if (reader.NodeType() == XmlNodeType.Text)
            {
                result.Append(reader.Value());
                isText.SetValue(true);
                found = true;
            }
        }
        return found;
    }

    /// <summary>
    /// Reads the name of the next element inside the named element.
    /// </summary>
    /// <param name="result">Receives the element name.</param>
    /// <param name="name">The name of the enclosing element.</param>
    /// <returns>True if an element was found. False otherwise.</returns>
    public bool ReadOptionalText(TokenReader result, string name)
    {
        bool found = false;
        if (CanReadElement(name))
        {
            while (reader.Read())
            {
                if (reader.NodeType() == XmlNodeType.EndElement && reader.Name() == name)
                {
                    found = false;
                    break;
                }
                else if (reader.NodeType() == XmlNodeType.Entity)
                {
                    result.Append(reader.Name());
                    found = true;
                    break;
                }
            }
        }

        return found;
    }

    public bool ReadNameOrText(TokenReader result, string name)
    {
        bool found = false;
        if (CanReadElement(name))
        {
            while (reader.Read())
            {
                if (reader.NodeType() == XmlNodeType.EndElement && reader.Name() == name)
                {
                    found = false;
                    break;
                }
                // For these two element names the value comes from an attribute rather than from
                // the element name.
                if (reader.NodeType() == XmlNodeType.Entity && reader.Name() == StringTable.GetString2(-231303319) || reader.NodeType() == XmlNodeType.Entity && reader.Name() == StringTable.GetString2(-231419257))
                {
                    result.Append(reader.GetAttribute(StringTable.GetString2(-231419542)));
                    found = true;
                    break;
                }
                else if (reader.NodeType() == XmlNodeType.Entity)
                {
                    // When the prefix equals that string, the prefix is returned in place of the
                    // name.
                    if (reader.Prefix() == StringTable.GetString2(-231276888))
                    {
                        result.Append(reader.Prefix());
                    }
                    else
                    {
                        result.Append(reader.Name());
                    }
                    found = true;
                    break;
                }
            }
        }

        return found;
    }


    public bool ReadLabelOrText(TokenReader result, string name)
    {
        bool found = false;
        if (CanReadElement(name))
        {
            while (reader.Read())
            {
                if (reader.NodeType() == XmlNodeType.EndElement && reader.Name() == name)
                {
                    found = false;
                    break;
                }
                else if (reader.NodeType() == XmlNodeType.Entity && reader.Name() == StringTable.GetString2(-231303319))
                {
                    result.Append(reader.GetAttribute(StringTable.GetString2(-231419542)));
                    found = true;
                    break;
                }
                else if (reader.NodeType() == XmlNodeType.Entity && reader.Name() == StringTable.GetString2(-231419251))
                {
                    result.Append(StringTable.GetString2(-231419251));
                    found = true;
                    break;
                }
            }
        }

        return found;
    }

    public string ReadTextValue()
    {
        string result = string.Empty;

        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                result = reader.Value();
            }
        }
        return result;
    }

    public string ReadAllText(string name)
    {
        string result = string.Empty;

        if (CanReadElement(name))
        {
            reader.Read();
            result += reader.GetInnerXml();
        }

        // Every occurrence of that fixed string is removed from the result.
        result = result.Replace(StringTable.GetString2(-231303300), string.Empty);
        return result;
    }

    public string ReadUntilEnd(string name)
    {
        string result = string.Empty;
        if (CanReadElement(name))
        {
            reader.Read();
            // The loop ends only when the closing tag with the given name is reached.
            while (true)
            {
                if (reader.NodeType() == XmlNodeType.EndElement && reader.Name() == name)
                {
                    break;
                }

                result += reader.GetInnerXml();
            }
        }

        result = result.Replace(StringTable.GetString2(-231303300), string.Empty);
        return result;
    }

    public string ReadRawUntil(string name)
    {
        string result = string.Empty;
        if (CanReadElement(name))
        {
            reader.Read();
            do
            {
                result += reader.ReadContentRaw();
            } while (!(reader.NodeType() == XmlNodeType.EndElement && reader.Name() == name));
        }

        return result;
    }

    public long ReadLong()
    {
        long result = 0;

        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                // long.Parse uses the current culture and throws on text that is not a number.
                result = long.Parse(reader.Value());
            }
        }

        return result;
    }

    public int ReadInt()
    {
        int result = 0;

        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                result = int.Parse(reader.Value());
            }
        }

        return result;
    }

    public System.DateTime ReadDateTimeOr(System.DateTime defaultValue)
    {
        System.DateTime result = defaultValue;
        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                result = DiagramValueConverter.ParseDateOrFallback(reader.Value(), defaultValue);
            }
        }
        return result;
    }


    public System.DateTime ReadDateTime(System.DateTime defaultValue)
    {
        System.DateTime result = defaultValue;
        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                result = DiagramValueConverter.ParseUtcDate(reader.Value());
            }
        }
        return result;
    }

    public Aspose.Diagram.BOOL ReadBool()
    {
        Aspose.Diagram.BOOL result = Aspose.Diagram.BOOL.Undefined;
        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                result = ValueChecks.IsTrue(reader.Value()) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
            }
        }
        return result;
    }

    public double ReadDouble()
    {
        double result = 0;

        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                // The invariant culture makes "1.5" parse the same on every machine.
                result = double.Parse(reader.Value(), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return result;
    }

    public byte[] ReadBytes()
    {
        byte[] result = null;

        if (IsOnOpenElement())
        {
            reader.Read();
            if (reader.NodeType() == XmlNodeType.Text)
            {
                result = DiagramValueConverter.DecodeBase64(reader.Value());
            }
        }
        return result;
    }

    public string ReadAttributeOr(string attributeName, string defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        // Both null and empty text give the default. ReadStringOr gives the default only for null.
        if (ValueChecks.IsNullOrEmpty(text))
        {
            return defaultValue;
        }

        return text;
    }

    public string ReadStringOr(string attributeName, string defaultValue)
    {
        string result = reader.GetAttribute(attributeName);
        if (result == null)
        {
            result = defaultValue;
        }
        return result;
    }


    public long ReadLongAttribute(string attributeName, long defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        long result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            result = long.Parse(text);
        }

        return result;
    }

    public short ReadShortAttribute(string attributeName, short defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        short result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            result = short.Parse(text);
        }

        return result;
    }

    public ushort ReadUShortAttribute(string attributeName, ushort defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        ushort result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            result = ushort.Parse(text);
        }

        return result;
    }


    public int ReadIntAttribute(string attributeName, int defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        int result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            // The text is parsed as a double and then truncated, so "2.7" gives 2 and "-2.7" gives
            // -2.
            double value = DataConversionHelper.ParseInvariantDouble(text);
            result = (int)value;
        }
        return result;
    }

    public void ReadThemedIntAttribute(string attributeName, Aspose.Diagram.IntValue target)
    {
        if (target == null)
        {
            return;
        }

        string text = reader.GetAttribute(attributeName);
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            // That fixed string marks the value as themed, and the value itself is left unchanged.
            if (text == StringTable.GetString2(-231423256))
            {
                target.IsThemed = true;
            }
            else
            {
                double value = DataConversionHelper.ParseInvariantDouble(text);
                target.Value = (int)value;
            }
        }
    }

    public uint ReadUIntAttribute(string attributeName, uint defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        uint result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            result = uint.Parse(text);
        }
        return result;
    }


    public System.DateTime ReadDateTimeAttribute(string attributeName, System.DateTime defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        System.DateTime result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            result = DiagramValueConverter.ParseDateOrFallback(text, defaultValue);
        }

        return result;
    }

    public Aspose.Diagram.BOOL ReadBoolAttribute(string attributeName, Aspose.Diagram.BOOL defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        Aspose.Diagram.BOOL result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0)
        {
            result = ValueChecks.IsTrue(text) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
        }
        return result;
    }

    public double ReadDoubleAttribute(string attributeName, double defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        double result = defaultValue;
        if (!ValueChecks.IsNull(text) && text.Length > 0 && !ValueChecks.IsNaN(text))
        {
            // A trailing two-character suffix is removed before parsing, so "12pt"-style text
            // parses as 12.
            if (text.EndsWith(StringTable.GetString2(-231453487)))
            {
                text = text.Substring(0, text.Length - 2);
            }
            result = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        return result;
    }


    public System.Guid ReadGuidAttribute(string attributeName, System.Guid defaultValue)
    {
        System.Guid result = defaultValue;
        string guidAsString = reader.GetAttribute(attributeName);
        if (!ValueChecks.IsNull(guidAsString) && guidAsString.Length > 0)
        {
            // Surrounding braces are trimmed, so a GUID with or without braces parses. Empty text
            // gives the default.
            result = new System.Guid(guidAsString.Trim('{', '}'));
        }

        return result;
    }

    public System.Drawing.Color ReadColor()
    {
        System.Drawing.Color result = System.Drawing.Color.Empty;
        if (SkipToElement(StringTable.GetString2(-231446133)))
        {
            string buff = ReadAttributeOr(StringTable.GetString2(-231446462), string.Empty);
            if (buff.Length > 0)
            {
                // A prefix is added to the attribute before it is parsed as an HTML color.
                result = DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + buff);
            }
        }
        return result;
    }

    public override void Dispose()
    {
        if (reader != null)
            reader.Close();
    }

    /// <summary>
    /// Returns the foreign data registered under the relationship id.
    /// </summary>
    /// <param name="relationshipId">The relationship id.</param>
    /// <returns>The foreign data, or null if none was registered.</returns>
    public Aspose.Diagram.ForeignData ReadForeignData(string relationshipId)
    {
        if (foreignData != null && foreignData.ContainsKey(relationshipId) && foreignData[relationshipId] != null)
        {
            ForeignDataHolder holder = (ForeignDataHolder)foreignData[relationshipId];
            return holder.data;
        }
        return null;
    }


    private bool CanReadElement(string name)
    {
        // This is false only when the reader is on an empty element with the given name.
        return !(reader.IsEmpty() && reader.Name() == name);
    }

    private bool IsOnOpenElement()
    {
        if (reader.NodeType() == XmlNodeType.Entity)
        {
            // The reader must be on a start tag that is not self-closing, so that the following
            // Read moves into its content.
            if (!reader.IsEmpty())
            {
                return true;
            }
        }
        return false;
    }
}
