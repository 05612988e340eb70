/*
 * Builds an OpenTypeFont from an XML font description read from a StreamSource2. The constructor
 * opens the stream, parses it into an XmlDocument, resets the font's glyph table and character
 * map, and prepares a namespace manager. Apply must run after that. It finds the content node
 * under the document root, then the font element and its face element, and copies names, weight,
 * metrics, classification bytes and Unicode range flags into the font's tables. It then adds a
 * glyph stored under the empty label's key, followed by every listed glyph, each built from path
 * data. Single code points go into the character map, and glyph names are passed to the PostScript
 * table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;

internal sealed class FontLoader3 : IStreamOperation
{
    /// <summary>
    /// All I/O happens here: the stream is read fully into an XmlDocument and disposed in the
    /// finally block, so Apply works only on the in-memory document and the stored length.
    /// </summary>
    public FontLoader3(StreamSource2 source, OpenTypeFont font)
    {
        Stream stream = null;
        try
        {
            stream = this.OpenSource(source);
            XmlDocument document = this.LoadDocument(stream);
            this.Initialize(document, font);
        }
        catch (XmlException xmlException)
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2503, xmlException);
        }
        catch (WebException webException)
        {
            // A WebException raised once the stream is open is handled by rewinding the stream and
            // parsing it a second time. An exception from this retry propagates as it is, because
            // a catch clause does not cover exceptions thrown inside a sibling catch.
            if (stream == null)
            {
                ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2503, webException);
            }
            stream.Seek(0L, SeekOrigin.Begin);
            XmlDocument retryDocument = this.LoadDocument(stream);
            this.Initialize(retryDocument, font);
        }
        catch (Exception exception)
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2503, exception);
        }
        finally
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }

    private XmlDocument LoadDocument(Stream stream)
    {
        XmlDocument xmlDocument = new XmlDocument();
        XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
        // DTD parsing stays on so that DocumentType is filled in for the identifier check in
        // ReadRoot; with a null XmlResolver, external DTDs and entities are not fetched.
        xmlReaderSettings.DtdProcessing = DtdProcessing.Parse;
        xmlReaderSettings.XmlResolver = null;
        using (XmlReader xmlReader = System.Xml.XmlReader.Create(stream, xmlReaderSettings))
        {
            xmlDocument.Load(xmlReader);
        }
        return xmlDocument;
    }

    private Stream OpenSource(StreamSource2 source)
    {
        // A null source reports diagnostic 2504, and a null or zero-length stream reports 2505.
        if (source == null)
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2504);
        }
        Stream stream = source.OpenStream();
        if (stream == null || stream.Length == 0L)
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2505);
        }
        // The logger is created only here, so ReadRoot depends on OpenSource having succeeded. The
        // length is captured now because the stream is disposed when the constructor ends.
        this.logger = Platform2.GetCurrent().GetServices().CreateLogger();
        this.length = stream.Length;
        return stream;
    }

    private void Initialize(XmlDocument document, OpenTypeFont font)
    {
        this.document = document;
        this.PrepareFont(font);
        this.CreateNamespaceManager();
    }

    private void PrepareFont(OpenTypeFont font)
    {
        this.font = font;
        // Existing glyphs are discarded so that only glyphs read from this document end up in the
        // font; the character map's maximum code is set to 65535 (0xFFFF).
        font.GetTables().GetGlyphTable().Clear();
        font.GetTables().GetCharMap().SetMaxCode(65535u);
    }

    public long Length()
    {
        return this.length;
    }

    public PdfElement Configuration()
    {
        return this.font;
    }

    /// <summary>
    /// The order is fixed: ReadRoot sets contentNode, which ReadFontElement needs, and the face is
    /// read before the glyphs.
    /// </summary>
    public void Apply()
    {
        this.contentNode = this.ReadRoot();
        XmlNode fontNode = this.ReadFontElement();
        this.ReadFontFace(fontNode);
        this.ReadGlyphs(fontNode);
    }

    private void CreateNamespaceManager()
    {
        // Binds a prefix to a namespace so the XPath queries in GetRequiredChild, GetChild and
        // ReadGlyphList can address namespaced elements.
        this.namespaceManager = new XmlNamespaceManager(this.document.NameTable);
        this.namespaceManager.AddNamespace(StringDecoder2.GetString(1580467616), StringDecoder2.GetString(1580722650));
    }

    private XmlNode ReadRoot()
    {
        XmlDocumentType documentType = this.document.DocumentType;
        // A missing or different public or system identifier only logs a warning, and loading
        // continues.
        if (documentType == null || documentType.PublicId != StringDecoder2.GetString(1580467636) || documentType.SystemId != StringDecoder2.GetString(1580467290))
        {
            this.logger.LogWarning(StringDecoder2.GetString(1580467203));
        }
        XmlElement documentElement = this.document.DocumentElement;
        // The root element name, by contrast, is required: any other name raises diagnostic 2506
        // with the name that was found.
        if (documentElement.Name != StringDecoder2.GetString(1580724941))
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2506, new object[]
            {
                documentElement.Name
            });
        }
        return this.GetRequiredChild(this.document.DocumentElement, StringDecoder2.GetString(1580467251));
    }

    private XmlNode ReadFontElement()
    {
        XmlNode fontNode = this.GetRequiredChild(this.contentNode, StringDecoder2.GetString(1580697201));
        string familyName = this.GetRequiredAttribute(fontNode, StringDecoder2.GetString(1580718051));
        this.font.StoreFamilyName(familyName, false);
        // The width attribute must be present, yet a value that fails double.TryParse is ignored.
        // A parsed value is truncated toward zero by the short cast, so 512.7 becomes 512.
        string widthText = this.GetRequiredAttribute(fontNode, StringDecoder2.GetString(1580467396));
        if (double.TryParse(widthText, out double width))
        {
            this.font.GetTables().GetMetricsTable().SetAverageWidth((short)width);
        }
        return fontNode;
    }

    private void ReadFontFace(XmlNode fontNode)
    {
        XmlNode faceNode = this.GetRequiredChild(fontNode, StringDecoder2.GetString(1580467414));
        // A family name on the face element replaces the one taken from the font element; an
        // absent or empty one leaves it as it was.
        string familyName = this.GetAttribute(faceNode, StringDecoder2.GetString(1580726268));
        if (!string.IsNullOrEmpty(familyName))
        {
            this.font.StoreFamilyName(familyName, false);
        }
        string styleName = this.GetAttribute(faceNode, StringDecoder2.GetString(1580726174));
        bool hasStyle = !string.IsNullOrEmpty(styleName);
        if (hasStyle)
        {
            this.font.StoreStyleName(styleName, false);
        }
        // The full name is built from the raw style attribute before ReadWeight may overwrite the
        // stored style name.
        this.BuildFullName(styleName);
        this.ReadWeight(faceNode, hasStyle);
        string sizeCode = this.GetAttribute(faceNode, StringDecoder2.GetString(1580655372));
        if (!string.IsNullOrEmpty(sizeCode))
        {
            this.font.GetTables().GetMetricsTable().SetWidthClass(CellHelper.ParseSizeCode(sizeCode));
        }
        // 1000 is kept when the attribute is missing or isn't an unsigned integer, and the header
        // is written either way.
        uint unitsPerEm = 1000u;
        this.TryReadUInt(faceNode, StringDecoder2.GetString(1580467430), ref unitsPerEm);
        this.font.GetTables().GetHeader().SetWidth(unitsPerEm);
        // One variable serves all four reads. Each TryReadShort writes it only on success, and the
        // value is applied only in that branch, so an earlier value is never stored twice.
        short baseline = 0;
        if (this.TryReadShort(faceNode, StringDecoder2.GetString(1580467443), ref baseline))
        {
            this.font.GetTables().GetHorizontalHeader().SetAscender(baseline);
        }
        if (this.TryReadShort(faceNode, StringDecoder2.GetString(1580467334), ref baseline))
        {
            this.font.GetTables().GetHorizontalHeader().SetDescender(baseline);
        }
        if (this.TryReadShort(faceNode, StringDecoder2.GetString(1580467348), ref baseline))
        {
            this.font.GetTables().GetMetricsTable().SetXHeight(baseline);
        }
        if (this.TryReadShort(faceNode, StringDecoder2.GetString(1580467365), ref baseline))
        {
            this.font.GetTables().GetMetricsTable().SetCapHeight(baseline);
        }
        this.ReadBoundingBox(faceNode);
        // Same pattern as the short reads, with each parsed double truncated by the short cast
        // before it is stored.
        double heavyBaseline = 0.0;
        if (this.TryReadDouble(faceNode, StringDecoder2.GetString(1580467380), ref heavyBaseline))
        {
            this.font.GetTables().GetPostScriptTable().SetUnderlinePosition((short)heavyBaseline);
        }
        if (this.TryReadDouble(faceNode, StringDecoder2.GetString(1580468062), ref heavyBaseline))
        {
            this.font.GetTables().GetPostScriptTable().SetUnderlineThickness((short)heavyBaseline);
        }
        // Null when the attribute is absent or doesn't match the pattern, and the classification
        // is then left untouched.
        byte[] classification = this.ReadByteArray(faceNode, StringDecoder2.GetString(1580468065));
        if (classification != null)
        {
            this.font.GetTables().GetMetricsTable().SetClassification(classification);
        }
        this.ReadUnicodeRanges(faceNode, StringDecoder2.GetString(1580468086));
    }

    /// <summary>
    /// Sets the weight class and, only when the face had its own style name, replaces that name
    /// according to the weight. Numbers set the class directly: 400 and 500 pick one style name,
    /// 600, 700 and 800 pick another, and any other number such as 300 keeps the face's style. Two
    /// keywords map to 400 and a third to 700, while any other text changes nothing.
    /// </summary>
    private void ReadWeight(XmlNode faceNode, bool hasStyle)
    {
        string weightText = this.GetAttribute(faceNode, StringDecoder2.GetString(1580726202));
        if (string.IsNullOrEmpty(weightText))
        {
            return;
        }
        ushort weight;
        bool isNumeric = ushort.TryParse(weightText, out weight);
        if (isNumeric)
        {
            this.font.GetTables().GetMetricsTable().SetWeightClass(weight);
            if (hasStyle)
            {
                switch (weight)
                {
                    case 400:
                    case 500:
                        this.font.StoreStyleName(StringDecoder2.GetString(1580580566), false);
                        return;
                    case 600:
                    case 700:
                    case 800:
                        this.font.StoreStyleName(StringDecoder2.GetString(1580570268), false);
                        break;
                    default:
                        break;
                }
            }
            return;
        }
        if (weightText == StringDecoder2.GetString(1580467970) || weightText == StringDecoder2.GetString(1580671978))
        {
            this.font.GetTables().GetMetricsTable().SetWeightClass(400);
            if (hasStyle)
            {
                this.font.StoreStyleName(StringDecoder2.GetString(1580580566), false);
            }
            return;
        }
        if (weightText != StringDecoder2.GetString(1580697670))
        {
            return;
        }

        this.font.GetTables().GetMetricsTable().SetWeightClass(700);
        if (!hasStyle)
        {
            return;
        }
        this.font.StoreStyleName(StringDecoder2.GetString(1580570268), false);
    }

    private void ReadBoundingBox(XmlNode faceNode)
    {
        string boxText = this.GetAttribute(faceNode, StringDecoder2.GetString(1580467988));
        if (string.IsNullOrEmpty(boxText))
        {
            return;
        }
        try
        {
            // Any exception from parsing or copying the box is swallowed, so a malformed value
            // doesn't stop the load.
            CellHelper.CopyBorderSettings(this.font.GetTables().GetHeader(), ExceptionHelper.ParseMargins(boxText, StringDecoder2.GetString(1580468009)));
        }
        catch (Exception)
        {
        }
    }

    private void ReadUnicodeRanges(XmlNode faceNode, string attributeName)
    {
        string rangeText = this.GetAttribute(faceNode, attributeName);
        if (string.IsNullOrEmpty(rangeText))
        {
            return;
        }
        UnicodeBlock[] codePoints = this.ParseUnicodeRanges(rangeText);
        this.font.GetTables().GetMetricsTable().SetUnicodeRanges(CellHelper.BuildFlagMask(codePoints));
    }

    /// <summary>
    /// Splits the text on commas and runs a regular expression over each part. Each match whose
    /// checked group succeeded and has a start value yields one block. With no text or no usable
    /// match the whole range 0 to 0x10FFFF is returned, so the result is never empty.
    /// </summary>
    private UnicodeBlock[] ParseUnicodeRanges(string rangeText)
    {
        if (string.IsNullOrEmpty(rangeText))
        {
            return new UnicodeBlock[]
            {
                FontLoader3.fullRange
            };
        }
        string[] parts = rangeText.Split(new char[]
        {
            ','
        });
        List<UnicodeBlock> list = new List<UnicodeBlock>();
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i];
            MatchCollection matchCollection = Regex.Matches(part, StringDecoder2.GetString(1580468003));
            for (int j = 0; j < matchCollection.Count; j++)
            {
                Match match = matchCollection[j];
                Group group = match.Groups[StringDecoder2.GetString(1580468159)];
                if (group.Success)
                {
                    string start = match.Groups[StringDecoder2.GetString(1580468146)].Value;
                    string end = match.Groups[StringDecoder2.GetString(1580467805)].Value;
                    if (!string.IsNullOrEmpty(start))
                    {
                        list.Add(this.ParseRange(start, end));
                    }
                }
            }
        }
        if (list.Count == 0)
        {
            return new UnicodeBlock[]
            {
                FontLoader3.fullRange
            };
        }
        return list.ToArray();
    }

    /// <summary>
    /// A missing end makes the range a single code point: a start of "41" alone gives 0x41 to 0x41.
    /// </summary>
    private UnicodeBlock ParseRange(string start, string end)
    {
        int first = this.ParseHex(start, true);
        if (string.IsNullOrEmpty(end))
        {
            end = start;
        }
        int last = this.ParseHex(end, false);
        return new UnicodeBlock(first, last);
    }

    /// <summary>
    /// '?' is a wildcard digit, filled with 0 for a start and with F for an end, so "4??" gives
    /// 0x400 as a start and 0x4FF as an end. Text that isn't hexadecimal makes Convert.ToInt32
    /// throw FormatException, which is not caught here.
    /// </summary>
    private int ParseHex(string value, bool isStart)
    {
        if (!value.Contains('?'))
        {
            return Convert.ToInt32(value, 16);
        }
        char wildcard;
        if (isStart)
        {
            wildcard = '0';
        }
        else
        {
            wildcard = 'F';
        }
        return Convert.ToInt32(value.Replace('?', wildcard), 16);
    }

    private void ReadGlyphs(XmlNode fontNode)
    {
        // This glyph is added ahead of every listed glyph.
        this.ReadMissingGlyph(fontNode);
        this.ReadGlyphList(fontNode);
        if (this.glyphIndices.Count == 0)
        {
            return;
        }
        this.font.GetTables().GetPostScriptTable().SetGlyphNames(this.glyphIndices);
    }

    private void ReadMissingGlyph(XmlNode fontNode)
    {
        // Without that element a default glyph is added instead; either way its index is stored
        // under the text of LabelValue2's empty instance.
        XmlNode glyphNode = this.GetChild(fontNode, StringDecoder2.GetString(1580467823));
        if (glyphNode == null)
        {
            this.glyphIndices[LabelValue2.GetEmptyInstance().GetText()] = CellHelper.AddDefaultChart(this.font);
            return;
        }
        ShapeContainer shape = new ShapeContainer();
        string pathData = this.GetAttribute(glyphNode, StringDecoder2.GetString(1580565523));
        if (!string.IsNullOrEmpty(pathData))
        {
            this.ParsePath(shape, pathData);
        }
        this.ApplyWidth(glyphNode, shape);
        this.glyphIndices[LabelValue2.GetEmptyInstance().GetText()] = CellHelper.AddChart(this.font, shape);
    }

    private void ReadGlyphList(XmlNode fontNode)
    {
        XmlNodeList xmlNodeList = fontNode.SelectNodes(StringDecoder2.GetString(1580467835), this.namespaceManager);
        if (xmlNodeList == null)
        {
            return;
        }
        foreach (XmlNode glyphNode in xmlNodeList)
        {
            this.ReadGlyph(glyphNode);
        }
    }

    private void ReadGlyph(XmlNode glyphNode)
    {
        string glyphName = this.GetAttribute(glyphNode, StringDecoder2.GetString(1580467717));
        uint[] codePoints = FontLoader3.ParseCodePoints(this.GetAttribute(glyphNode, StringDecoder2.GetString(1580467732)));
        ShapeContainer shape = new ShapeContainer();
        string pathData = this.GetAttribute(glyphNode, StringDecoder2.GetString(1580565523));
        if (!string.IsNullOrEmpty(pathData))
        {
            this.ParsePath(shape, pathData);
        }
        this.ApplyWidth(glyphNode, shape);
        // The glyph is added even when it has no code points or name. Only a single nonzero code
        // point gets a character map entry, so a sequence of several code points gets a glyph but
        // no mapping.
        ushort glyphIndex = this.font.AddGlyphRecord(shape);
        if (codePoints.Length == 1 && codePoints[0] != 0u)
        {
            this.font.GetTables().GetCharMap().AddMapping(codePoints[0], glyphIndex);
        }
        // When names repeat, the first glyph keeps the name and later duplicates are skipped.
        if (!string.IsNullOrEmpty(glyphName) && !this.glyphIndices.ContainsKey(glyphName))
        {
            this.glyphIndices[glyphName] = (uint)glyphIndex;
        }
    }

    private void ParsePath(ShapeContainer shape, string pathData)
    {
        PathParser pathParser = new PathParser(pathData, shape);
        pathParser.Parse();
    }

    /// <summary>
    /// Empty text gives an empty array, and a single character gives its UTF-16 code. Otherwise the
    /// text is split on ';' and each part is trimmed. "&amp;#x" parts are read as hexadecimal and
    /// "&amp;#" parts as decimal, and those that fail to parse are dropped. Plain text counts only
    /// as the first part, one value per UTF-16 unit. For example, "&amp;#x66;&amp;#105;" gives 0x66
    /// and 105.
    /// </summary>
    internal static uint[] ParseCodePoints(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return new uint[0];
        }
        if (value.Length == 1)
        {
            return new uint[]
            {
                value[0]
            };
        }
        string[] parts = value.Split(new char[]
        {
            ';'
        });
        List<uint> list = new List<uint>();
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i].Trim();
            if (string.IsNullOrEmpty(part))
            {
                // An empty part ends parsing only when it is the last one, as after a trailing
                // ';'; an empty part in the middle is skipped.
                if (i == parts.Length - 1)
                {
                    return list.ToArray();
                }
            }
            else if (part[0] != '&' || part.Length < 3 || part[1] != '#')
            {
                // Literal text is taken only from the first part, and literal parts after it are
                // ignored.
                if (i == 0)
                {
                    list.AddRange(from ch in part
                                  select (uint)ch);
                }
            }
            else
            {
                bool isHex = part[2] == 'x';
                if (isHex)
                {
                    if (part.Length > 3)
                    {
                        try
                        {
                            list.Add(Convert.ToUInt32(part.Substring(3, part.Length - 3), 16));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    uint item;
                    if (uint.TryParse(part.Substring(2, part.Length - 2), out item))
                    {
                        list.Add(item);
                    }
                }
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// A numeric width attribute sets the horizontal offset directly. Otherwise the offset is the
    /// width of the shape's bounds, so minX 10 and maxX 510 give 500. A shape with no segments and
    /// no usable width keeps its default offset.
    /// </summary>
    private void ApplyWidth(XmlNode glyphNode, ShapeContainer shape)
    {
        string widthText = this.GetAttribute(glyphNode, StringDecoder2.GetString(1580467396));
        if (double.TryParse(widthText, out double width))
        {
            shape.SetOffsetX(width);
            return;
        }
        if (shape.GetGeometry().GetSegments().Count == 0)
        {
            return;
        }
        BoundingBox2 bounds = new BoundingBox2();
        shape.UpdateBounds(bounds);
        shape.SetOffsetX(Math.Abs(bounds.GetMaxX() - bounds.GetMinX()));
    }

    private XmlNode GetRequiredChild(XmlNode parent, string name)
    {
        // The XPath is a fixed prefix plus the name, resolved through the namespace manager; a
        // missing child raises diagnostic 2507 with that name.
        XmlNode xmlNode = parent.SelectSingleNode(StringDecoder2.GetString(1580467754) + name, this.namespaceManager);
        if (xmlNode == null)
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2507, new object[]
            {
                name
            });
        }
        return xmlNode;
    }

    private XmlNode GetChild(XmlNode parent, string name)
    {
        return parent.SelectSingleNode(StringDecoder2.GetString(1580467754) + name, this.namespaceManager);
    }

    /// <summary>
    /// A missing attribute raises diagnostic 2508 with the attribute and element names, but an
    /// empty value is still returned.
    /// </summary>
    private string GetRequiredAttribute(XmlNode node, string name)
    {
        XmlAttribute xmlAttribute = node.Attributes[name];
        if (xmlAttribute == null)
        {
            ExceptionHelper.Throw(DiagnosticDescriptors.Diagnostic2508, new object[]
            {
                name,
                node.Name
            });
        }
        return xmlAttribute.Value;
    }

    /// <summary>
    /// Returns null only when the attribute is absent, which is why callers test with
    /// IsNullOrEmpty.
    /// </summary>
    private string GetAttribute(XmlNode node, string name)
    {
        XmlAttribute xmlAttribute = node.Attributes[name];
        if (xmlAttribute == null)
        {
            return null;
        }
        return xmlAttribute.Value;
    }

    /// <summary>
    /// Each Try reader leaves result unchanged and returns false when the attribute is missing,
    /// empty or unparseable, so a default set by the caller survives; number parsing uses the
    /// current culture.
    /// </summary>
    private bool TryReadUInt(XmlNode node, string name, ref uint result)
    {
        string text = this.GetAttribute(node, name);
        if (!string.IsNullOrEmpty(text) && uint.TryParse(text, out uint value))
        {
            result = value;
            return true;
        }
        return false;
    }

    private bool TryReadShort(XmlNode node, string name, ref short result)
    {
        string text = this.GetAttribute(node, name);
        if (!string.IsNullOrEmpty(text) && short.TryParse(text, out short value))
        {
            result = value;
            return true;
        }
        return false;
    }

    private bool TryReadDouble(XmlNode node, string name, ref double result)
    {
        string text = this.GetAttribute(node, name);
        if (!string.IsNullOrEmpty(text) && double.TryParse(text, out double value))
        {
            result = value;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies up to ten space-separated numbers from the first regular-expression match into a
    /// 10-byte array, and positions with no number stay 0. A matched text of "2 0 5" gives 2, 0, 5
    /// followed by seven zeros. Returns null when the attribute is absent or nothing matches.
    /// </summary>
    private byte[] ReadByteArray(XmlNode node, string name)
    {
        string text = this.GetAttribute(node, name);
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        Regex regex = new Regex(StringDecoder2.GetString(1580467769));
        Match match = regex.Match(text);
        if (!match.Success)
        {
            return null;
        }
        string matchedText = match.Groups[0].Value.Trim();
        string[] parts = matchedText.Split(new char[]
        {
            ' '
        }, StringSplitOptions.RemoveEmptyEntries);
        byte[] result = new byte[10];
        int count = parts.Length;
        if (count > 10)
        {
            count = 10;
        }
        for (int i = 0; i < count; i++)
        {
            // Parts of one or two characters go straight to Convert.ToByte, whose FormatException
            // is not caught. Longer parts are parsed as int and kept only below 256, and any parse
            // error leaves that byte at 0.
            if (parts[i].Length < 3)
            {
                result[i] = Convert.ToByte(parts[i]);
            }
            else
            {
                try
                {
                    int value = Convert.ToInt32(parts[i]);
                    if (value < 256)
                    {
                        result[i] = (byte)value;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Starts from the font's Subject() and appends a formatted suffix only when the lowercased
    /// style equals one of three values. With any other style, or none, the name is stored
    /// unchanged, and it is written either way.
    /// </summary>
    private void BuildFullName(string styleName)
    {
        string fullName = this.font.Subject();
        if (!string.IsNullOrEmpty(styleName))
        {
            string lowerStyle = styleName.ToLower();
            string item = null;
            if (lowerStyle == StringDecoder2.GetString(1580671978))
            {
                item = StringDecoder2.GetString(1580580566);
            }
            else if (lowerStyle == StringDecoder2.GetString(1580697696))
            {
                item = StringDecoder2.GetString(1580665426);
            }
            else if (lowerStyle == StringDecoder2.GetString(1580669411))
            {
                item = StringDecoder2.GetString(1580467904);
            }
            if (item != null)
            {
                fullName += string.Format(StringDecoder2.GetString(1580467919), item);
            }
        }
        this.font.StoreFullName(fullName, false);
    }

    /// <summary>
    /// Creates one OfflineXmlResolver on first use and returns that same instance on later calls.
    /// </summary>
    public static XmlUrlResolver CreateResolver()
    {
        if (FontLoader3.resolverCache == null)
        {
            FontLoader3.resolverCache = new OfflineXmlResolver();
        }
        return FontLoader3.resolverCache;
    }

    private XmlDocument document;

    private XmlNode contentNode;

    private XmlNamespaceManager namespaceManager;

    private OpenTypeFont font;

    private long length;

    private ILogger2 logger;

    /// <summary>
    /// Maps glyph names to glyph indices for the PostScript table; it always gets the entry that
    /// ReadMissingGlyph writes.
    /// </summary>
    private Dictionary<string, uint> glyphIndices = new Dictionary<string, uint>();

    private static XmlUrlResolver resolverCache = null;

    /// <summary>
    /// 0 to 0x10FFFF, the whole Unicode code space, used when no range can be parsed.
    /// </summary>
    private static UnicodeBlock fullRange = new UnicodeBlock(0, 1114111);
}
