using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Sources;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

/// <summary>
///     Provides base functionality to convert SVG-font <see cref="StreamSource" />s to a
///     standard true type font <see cref="T:Aspose.Font.Ttf.TtfFont" />.
/// </summary>
/// <remarks>
///     As soon as the <see cref="StreamSource" /> is loaded in the <see cref="T:Aspose.Font.Ttf.TtfFont" />
///     structure, the <see cref="T:Aspose.Font.Ttf.TtfFont" /> object
///     could be saved at any time.
///     Character encoding in <see cref="T:Aspose.Font.Ttf.TtfFont" /> is a 1-to-1 mapping between Unicode and
///     GlyphId
///     from SVG-font. GlyphId is same to an index of glyph in Font structure.
/// </remarks>
internal sealed class XmlFontLoader : FontLoaderBase
{
    /// <summary>
    ///     The original size of the svg stream source
    /// </summary>
    private long streamSourceOriginalSize;

    /// <summary>
    ///     The font element instance.
    /// </summary>
    private XmlNode documentElement;

    /// <summary>
    ///     The ttf convert font instance
    /// </summary>
    private TtfFont ttfConvertFont;

    /// <summary>
    ///     The name space manager instance.
    /// </summary>
    private XmlNamespaceManager nsManager;

    /// <summary>
    ///     xml document instance.
    /// </summary>
    private XmlDocument xmlDocument;

    /// <summary>
    ///     The logger
    /// </summary>
    private DiagnosticLog logger;

    /// <summary>
    ///     The shared XML resolver instance.
    /// </summary>
    static XmlUrlResolver _xmlUrlResolver = null;

    /// <summary>
    /// The unicode full range
    /// </summary>
    private static UnicodeRange u = new UnicodeRange(0, 0x10FFFF);

    /// <summary>
    ///     The aliases for svg font glyphs.
    /// </summary>
    private Dictionary<string, uint> aliasMap = new Dictionary<string, uint>();

    /// <summary>
    ///     Initializes a new instance of the <see cref="XmlFontLoader" /> class
    /// </summary>
    /// <param name="streamSource">The input stream source with the source font.</param>
    /// <param name="font">The Font instance to be converted.</param>
    public XmlFontLoader(StreamSource streamSource, TtfFont font)
    {
        Stream stream = null;
        try
        {
            Stream sourceStream = LoadStream(streamSource);
            stream = sourceStream;
            XmlDocument document = LoadXmlDocument(stream);
            SetDocument(document, font);
        }
        catch (XmlException ex)
        {
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2503, ex);
        }
        catch (System.Net.WebException ex)
        {
            if (stream == null)
            {
                FontErrors.ThrowException(ErrorCodes2.ErrorCode2503, ex);
            }
            else
            {
                stream.Seek(0, SeekOrigin.Begin);
                XmlDocument document = LoadXmlDocument(stream);
                SetDocument(document, font);
            }
        }
        catch (Exception ex)
        {
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2503, ex);
        }
    }

    /// <summary>
    /// Loads the XML document.
    /// </summary>
    /// <param name="stream">The input stream.</param>
    /// <returns>
    /// The loaded XML document.
    /// </returns>
    private XmlDocument LoadXmlDocument(Stream stream)
    {
        XmlDocument document = new XmlDocument();

        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Parse;

        // Disable XML resolver to fix a vulnerability - CWE-611.
        // #see https://cwe.mitre.org/data/definitions/611.html
        settings.XmlResolver = null;

        using (XmlReader reader = XmlReader.Create(stream, settings))
        {
            document.Load(reader);
        }

        return document;
    }

    /// <summary>
    /// Loads the stream source.
    /// </summary>
    /// <param name="streamSource">The input stream source.</param>
    /// <returns>The loaded stream</returns>
    private Stream LoadStream(StreamSource streamSource)
    {
        if (streamSource == null)
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2504);

        Stream sourceStream = streamSource.GetFontStream();

        if (sourceStream == null || sourceStream.Length == 0)
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2505);

        logger = ErrorLogger.Instance().GetPrimaryProvider().GetLogger();
        this.streamSourceOriginalSize = sourceStream.Length;

        return sourceStream;
    }

    /// <summary>
    /// Sets the document.
    /// </summary>
    /// <param name="xmlDocument">The input XML document.</param>
    /// <param name="font">The input ttf font.</param>
    private void SetDocument(XmlDocument xmlDocument, TtfFont font)
    {
        this.xmlDocument = xmlDocument;
        SetFont(font);
        PrepareShellFontStructure();
    }

    private void SetFont(TtfFont font)
    {
        ttfConvertFont = font;
        font.TtfTables.GlyfTable.ReInitialize();
        font.TtfTables.CMapTable.ReInitialize(ushort.MaxValue);
    }

    /// <summary>
    /// Gets the length of the stream source.
    /// </summary>
    /// <value>Length of the stream source.</value>
    public long StreamLength
    {
        get { return this.streamSourceOriginalSize; }
    }

    /// <summary>
    ///     Gets ttf Font structure of converted font.
    /// </summary>
    /// <value>The font instance.</value>
    public Font LoadedFont
    {
        get { return ttfConvertFont; }
    }

    /// <summary>
    /// Parses the SVG and convert it data to a standard true type font 
    /// <see cref="T:Aspose.Font.Ttf.TtfFont" />.
    /// </summary>
    public void Apply()
    {
        documentElement = GetDocumentElement();
        XmlNode fontNode = GetFontNode();
        CopyFontAttributes(fontNode);
        AddGlyphs(fontNode);
    }

    /// <summary>
    /// Prepares the name space manager instanse.
    /// </summary>
    private void PrepareShellFontStructure()
    {
        nsManager = new XmlNamespaceManager(xmlDocument.NameTable);
        nsManager.AddNamespace(StringDecoder.GetString(1905193570), StringDecoder.GetString(1905193582));
    }

    /// <summary>
    /// Gets the font element of the document.
    /// </summary>
    /// <returns>The element node</returns>
    private XmlNode GetDocumentElement()
    {
        XmlDocumentType docType = xmlDocument.DocumentType;

        if (docType == null
            || docType.PublicId != StringDecoder.GetString(1905193615)
            || docType.SystemId != StringDecoder.GetString(1905193641))
            logger.WarningFormat(StringDecoder.GetString(1905193696));

        XmlElement docElement = xmlDocument.DocumentElement;
        if (docElement.Name != StringDecoder.GetString(1905193744))
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2506, new object[] { docElement.Name });

        return GetNode(xmlDocument.DocumentElement, StringDecoder.GetString(1905193758));
    }

    /// <summary>
    /// Gets the font node.
    /// </summary>
    /// <returns>The font node</returns>
    private XmlNode GetFontNode()
    {
        XmlNode fontNode = GetNode(documentElement, StringDecoder.GetString(1905193765));

        string fontFamily = GetAttributeValue(fontNode, StringDecoder.GetString(1905193776));
        ttfConvertFont.Name_FontFamily(fontFamily, false);

        double horizAdvX;
        if (double.TryParse(GetAttributeValue(fontNode, StringDecoder.GetString(1905193785)), out horizAdvX))
            ttfConvertFont.TtfTables.Os2Table.SetAvgCharWidth((short)horizAdvX);

        return fontNode;
    }

    /// <summary>
    /// Copies the font attributes.
    /// </summary>
    /// <param name="fontNode">The source font node.</param>
    private void CopyFontAttributes(XmlNode fontNode)
    {
        XmlNode fontFaceNode = GetNode(fontNode, StringDecoder.GetString(1905193807));

        string fontFamily = GetAttributeValue2(fontFaceNode, StringDecoder.GetString(1905193823));
        if (!string.IsNullOrEmpty(fontFamily))
            ttfConvertFont.Name_FontFamily(fontFamily, false);

        string fontStyle = GetAttributeValue2(fontFaceNode, StringDecoder.GetString(1905193837));
        bool hasSubFamily = !string.IsNullOrEmpty(fontStyle);
        if (hasSubFamily)
            ttfConvertFont.Name_FontSubFamily(fontStyle, false);

        CopyFamilyName(fontStyle);
        CopyWeightClass(fontFaceNode, hasSubFamily);

        string widthValue = GetAttributeValue2(fontFaceNode, StringDecoder.GetString(1905193858));
        if (!string.IsNullOrEmpty(widthValue))
            ttfConvertFont.TtfTables.Os2Table.SetWidthClass(FontMetricsHelper.ParseWidth(widthValue));

        uint unitsPerEm = 1000;
        TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193873), ref unitsPerEm);
        ttfConvertFont.TtfTables.HeadTable.SetUnitsPerEm(unitsPerEm);

        short fontVal = 0;
        if (TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193892), ref fontVal))
            ttfConvertFont.TtfTables.HheaTable.SetAscender(fontVal);

        if (TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193905), ref fontVal))
            ttfConvertFont.TtfTables.HheaTable.SetDescender(fontVal);

        if (TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193923), ref fontVal))
            ttfConvertFont.TtfTables.Os2Table.SetTypoAscender(fontVal);

        if (TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193938), ref fontVal))
            ttfConvertFont.TtfTables.Os2Table.SetTypoDescender(fontVal);

        CopyFontBBoxAttr(fontFaceNode);

        double underLinePosition = 0;
        if (TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193955), ref underLinePosition))
            ttfConvertFont.TtfTables.PostTable.SetUnderLinePosition((short)underLinePosition);

        if (TryCopyValue(fontFaceNode, StringDecoder.GetString(1905193977), ref underLinePosition))
            ttfConvertFont.TtfTables.PostTable.SetUnderLineThickness((short)underLinePosition);

        byte[] panoseChar10Bytes = GetPanoseChar10Value(fontFaceNode, StringDecoder.GetString(1905194006));
        if (panoseChar10Bytes != null)
            ttfConvertFont.TtfTables.Os2Table.SetPanose(panoseChar10Bytes);

        CopyUnicodeRange(fontFaceNode, StringDecoder.GetString(1905194017));
    }

    /// <summary>
    /// Copies the weight class.
    /// </summary>
    /// <param name="fontFaceNode">The source font face node.</param>
    /// <param name="hasSubFamily">Whether the sub family name was given.</param>
    private void CopyWeightClass(XmlNode fontFaceNode, bool hasSubFamily)
    {
        string weightClassValue = GetAttributeValue2(fontFaceNode, StringDecoder.GetString(1905194037));
        if (string.IsNullOrEmpty(weightClassValue))
            return;

        ushort percent;
        bool isNumber = ushort.TryParse(weightClassValue, out percent);
        if (isNumber)
        {
            ttfConvertFont.TtfTables.Os2Table.SetWeightClass(percent); // set font weight
            if (hasSubFamily) // set sub family name
            {
                switch (percent)
                {
                    case 400: // Normal
                    case 500: // Medium
                        ttfConvertFont.Name_FontSubFamily(StringDecoder.GetString(1905213855), false);
                        return;
                    case 600: // Semi-bold
                    case 700: // Bold
                    case 800: // Extra-bold
                        ttfConvertFont.Name_FontSubFamily(StringDecoder.GetString(1905213804), false);
                        return;
                }
            }
        }
        else
        {
            if (weightClassValue == StringDecoder.GetString(1905206424))
            {
                ttfConvertFont.TtfTables.Os2Table.SetWeightClass(700);
                if (hasSubFamily)
                    ttfConvertFont.Name_FontSubFamily(StringDecoder.GetString(1905213804), false);
                return;
            }
            if (weightClassValue == StringDecoder.GetString(1905194059)
                || weightClassValue == StringDecoder.GetString(1905194065))
            {
                ttfConvertFont.TtfTables.Os2Table.SetWeightClass(400);
                if (hasSubFamily)
                    ttfConvertFont.Name_FontSubFamily(StringDecoder.GetString(1905213855), false);
                return;
            }
        }
    }

    /// <summary>
    /// Copies the font bounding box attr.
    /// </summary>
    /// <param name="fontFaceNode">The source font face node.</param>
    private void CopyFontBBoxAttr(XmlNode fontFaceNode)
    {
        string bboxValue = GetAttributeValue2(fontFaceNode, StringDecoder.GetString(1905194082));
        if (!string.IsNullOrEmpty(bboxValue))
            try
            {
                TtfHeadTable headTable = ttfConvertFont.TtfTables.HeadTable;
                FontBBox fontBBox = FontErrors.ParseBBox(bboxValue, StringDecoder.GetString(1905194089));
                FontMetricsHelper.SetBoundingBox(headTable, fontBBox);
            }
            catch (Exception)
            {
            }
    }

    /// <summary>
    /// Copies the unicode range.
    /// </summary>
    /// <param name="fontNode">The source font node.</param>
    /// <param name="attr">The source attribute.</param>
    private void CopyUnicodeRange(XmlNode fontNode, string attr)
    {
        string sUnicodeRange = GetAttributeValue2(fontNode, attr);
        if (string.IsNullOrEmpty(sUnicodeRange))
            return;

        UnicodeRange[] unicodeRange = ParseUnicodeRanges(sUnicodeRange);
        ttfConvertFont.TtfTables.Os2Table.SetUnicodeRange(FontMetricsHelper.BuildCoverageBits(unicodeRange));
    }

    /// <summary>
    /// Parses the unicode ranges.
    /// </summary>
    /// <param name="source">The source string.</param>
    /// <returns>UnicodeRange instances with parsed data</returns>
    private UnicodeRange[] ParseUnicodeRanges(string source)
    {
        if (string.IsNullOrEmpty(source))
            return new[] { u };

        string[] tokens = source.Split(',');
        List<UnicodeRange> tempRange = new List<UnicodeRange>();
        foreach (string token in tokens)
        {
            MatchCollection matches = Regex.Matches(token, StringDecoder.GetString(1905194103));
            for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++)
            {
                Match match = matches[matchIndex];
                if (match.Groups[StringDecoder.GetString(1905194235)].Success)
                {
                    string start = match.Groups[StringDecoder.GetString(1905194244)].Value;
                    string end = match.Groups[StringDecoder.GetString(1905194261)].Value;

                    if (!string.IsNullOrEmpty(start))
                        tempRange.Add(GetUnicodeRange(start, end));
                }
            }
        }

        if (tempRange.Count == 0)
            return new[] { u };

        return tempRange.ToArray();
    }

    /// <summary>
    /// Gets the unicode range.
    /// </summary>
    /// <param name="start">The start value.</param>
    /// <param name="end">The end value.</param>
    /// <returns>Unicode range instance</returns>
    private UnicodeRange GetUnicodeRange(string start, string end)
    {
        int startValue = GetUnicodeValue(start, true);

        if (string.IsNullOrEmpty(end))
            end = start;

        int endValue = GetUnicodeValue(end, false);

        UnicodeRange result = new UnicodeRange(startValue, endValue);
        return result;
    }

    /// <summary>
    /// Gets the unicode value.
    /// </summary>
    /// <param name="value">The source value.</param>
    /// <param name="isStart">Is start value</param>
    /// <returns>
    /// Parsed unicode value
    /// </returns>
    private int GetUnicodeValue(string value, bool isStart)
    {
        if (!value.Contains('?'))
            return Convert.ToInt32(value, 16);

        char fillChar = isStart ? '0' : 'F';
        return Convert.ToInt32(value.Replace('?', fillChar), 16);
    }

    /// <summary>
    /// Adds the glyphs.
    /// </summary>
    /// <param name="fontNode">The source font node.</param>
    private void AddGlyphs(XmlNode fontNode)
    {
        AddMissingGlyph(fontNode);
        AddNamedGlyphs(fontNode);

        if (aliasMap.Count != 0)
            ttfConvertFont.TtfTables.PostTable.SetAliasMap(aliasMap);
    }

    /// <summary>
    /// Adds the missing glyph, which takes the "notdef" name.
    /// </summary>
    /// <param name="fontNode">The source font node.</param>
    private void AddMissingGlyph(XmlNode fontNode)
    {
        XmlNode missingNode = GetFontFaceUriNode(fontNode, StringDecoder.GetString(1905194283));
        if (missingNode == null)
        {
            aliasMap[GlyphStringId.NotDefId.Value] = FontMetricsHelper.AddGlyphToFont(ttfConvertFont);
            return;
        }

        Glyph missingGlyph = new Glyph();

        string pathSvg = GetAttributeValue2(missingNode, StringDecoder.GetString(1905225261));
        if (!string.IsNullOrEmpty(pathSvg))
            ParsePath(missingGlyph, pathSvg);

        SetGlyphWidth(missingNode, missingGlyph);

        aliasMap[GlyphStringId.NotDefId.Value] = FontMetricsHelper.AddGlyph(ttfConvertFont, missingGlyph);
    }

    /// <summary>
    /// Adds the names glyphs.
    /// </summary>
    /// <param name="fontNode">The font node</param>
    private void AddNamedGlyphs(XmlNode fontNode)
    {
        XmlNodeList glyphs = fontNode.SelectNodes(StringDecoder.GetString(1905194303), nsManager);
        if (glyphs == null)
            return;

        foreach (XmlNode node in glyphs)
            AddNamedGlyph(node);
    }

    /// <summary>
    /// Adds the names glyph.
    /// </summary>
    /// <param name="source">The source node.</param>
    private void AddNamedGlyph(XmlNode source)
    {
        string name = GetAttributeValue2(source, StringDecoder.GetString(1905194317));
        string unicode = GetAttributeValue2(source, StringDecoder.GetString(1905194338));
        // unicode can define CMAP but can be blank, and GlyphId can be defined by name
        uint[] charCodeList = ParseCodePoints(unicode);

        Glyph namedGlyph = new Glyph();

        string pathSvg = GetAttributeValue2(source, StringDecoder.GetString(1905225261));
        if (!string.IsNullOrEmpty(pathSvg))
            ParsePath(namedGlyph, pathSvg);

        SetGlyphWidth(source, namedGlyph);

        ushort glyphIndex = ttfConvertFont.AddGlyph(namedGlyph);

        if ((charCodeList.Length == 1 && charCodeList[0] != 0))
            ttfConvertFont.TtfTables.CMapTable.AddCharCodeGlyphIndex(charCodeList[0], glyphIndex);
        if (!string.IsNullOrEmpty(name) && !aliasMap.ContainsKey(name))
            aliasMap[name] = (uint)glyphIndex;
    }

    /// <summary>
    /// Parses the path.
    /// </summary>
    /// <param name="glyph">The glyph object.</param>
    /// <param name="path">The path string.</param>
    private void ParsePath(Glyph glyph, string path)
    {
        SvgPathParser pathSvgParser = new SvgPathParser(path, glyph);
        pathSvgParser.Parse();
    }

    /// <summary>
    ///     Gets the list of chars for given Unicode sequence,
    ///     according to Glyf SVG specification.
    /// </summary>
    /// <param name="source">The SVG Unicode glyph representation.</param>
    /// <returns>
    ///     The list of chars.
    /// </returns>
    internal static uint[] ParseCodePoints(string source)
    {
        if (string.IsNullOrEmpty(source))
            return new uint[0];

        if (source.Length == 1)
            return new uint[] { source[0] };

        string[] unicodeArray = source.Split(';');
        List<uint> charCodeList = new List<uint>();

        for (int index = 0; index < unicodeArray.Length; index++)
        {
            string charCodeStr = unicodeArray[index].Trim();

            // Skip empty
            if (string.IsNullOrEmpty(charCodeStr))
            {
                if (index == unicodeArray.Length - 1)
                    return charCodeList.ToArray();
                continue;
            }

            // &#<UCS-4>;
            if (charCodeStr[0] == '&' && charCodeStr.Length >= 3
                && charCodeStr[1] == '#')
            {
                // &#x2019;
                if (charCodeStr[2] == 'x')
                {
                    if (charCodeStr.Length > 3)
                    {
                        try
                        {
                            charCodeList.Add(Convert.ToUInt32(
                                charCodeStr.Substring(3, charCodeStr.Length - 3),
                                16));
                        }
                        catch (Exception)
                        {
                        }
                    }

                    continue; // there is only one possible value in this form
                }

                // &#123;
                uint slashedChar;
                bool isSlashedChar = uint.TryParse(
                    charCodeStr.Substring(2, charCodeStr.Length - 2),
                    out slashedChar);
                if (isSlashedChar)
                    charCodeList.Add(slashedChar);
                continue;
            }

            // plain characters are taken from the first entry only
            if (index == 0)
                charCodeList.AddRange(charCodeStr.Select(c => (uint)c));
        }

        return charCodeList.ToArray();
    }

    /// <summary>
    /// Sets the width of the glyph.
    /// </summary>
    /// <param name="node">The source xml node.</param>
    /// <param name="glyph">The glyph.</param>
    private void SetGlyphWidth(XmlNode node, Glyph glyph)
    {
        double horizAdvX;
        bool isGlyphWidthFind = double.TryParse(
            GetAttributeValue2(node, StringDecoder.GetString(1905193785)),
            out horizAdvX);
        if (isGlyphWidthFind)
        {
            glyph.Width(horizAdvX); // glyph width is defined in the SVG file
            return;
        }

        if (glyph.Path.Segments.Count != 0)
        {
            // or set glyph width as glyph bounding box
            FontBBox bbox = new FontBBox();
            glyph.FBox2Path(bbox);
            glyph.Width(Math.Abs(bbox.XMax - bbox.XMin));
        }
    }

    /// <summary>
    /// Gets one node from the document.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <param name="tag">The destination tag.</param>
    /// <returns>A xml node</returns>
    private XmlNode GetNode(XmlNode node, string tag)
    {
        XmlNode xNode = node.SelectSingleNode(StringDecoder.GetString(1905194348) + tag, nsManager);

        if (xNode == null)
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2507, new object[] { tag });

        return xNode;
    }

    /// <summary>
    /// Gets one node from the document, or null when it is absent.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <param name="tag">The destination tag.</param>
    /// <returns>A xml node</returns>
    private XmlNode GetFontFaceUriNode(XmlNode node, string tag)
    {
        XmlNode xNode = node.SelectSingleNode(StringDecoder.GetString(1905194348) + tag, nsManager);
        return xNode;
    }

    /// <summary>
    /// Gets the attribute value from the node.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <param name="attribute">The attribute value.</param>
    /// <returns>The attribute value</returns>
    private string GetAttributeValue(XmlNode node, string attribute)
    {
        XmlAttribute xAttr = node.Attributes[attribute];

        if (xAttr == null)
            FontErrors.ThrowException(ErrorCodes2.ErrorCode2508, new object[] { attribute, node.Name });

        return xAttr.Value;
    }

    /// <summary>
    /// Gets the attribute value from the node.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <param name="attribute">The attribute value.</param>
    /// <returns>The attribute value</returns>
    private string GetAttributeValue2(XmlNode node, string attribute)
    {
        XmlAttribute xAttr = node.Attributes[attribute];

        if (xAttr == null)
            return null;

        return xAttr.Value;
    }

    /// <summary>
    /// Tries to copy the value of unsigned value.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <param name="attribute">The source attribute.</param>
    /// <param name="u">The destination value.</param>
    /// <returns><b>True</b> - copy is success, <b>False</b> - otherwise</returns>
    private bool TryCopyValue(XmlNode node, string attribute, ref uint u)
    {
        string value = GetAttributeValue2(node, attribute);
        if (!string.IsNullOrEmpty(value))
        {
            uint tmpU;
            if (uint.TryParse(value, out tmpU))
            {
                u = tmpU;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries to copy the value of short value.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <param name="attribute">The source attribute.</param>
    /// <param name="sh">The destination value.</param>
    /// <returns><b>True</b> - copy is success, <b>False</b> - otherwise</returns>
    private bool TryCopyValue(XmlNode node, string attribute, ref short sh)
    {
        string value = GetAttributeValue2(node, attribute);
        if (!string.IsNullOrEmpty(value))
        {
            short tmpSh;
            if (short.TryParse(value, out tmpSh))
            {
                sh = tmpSh;
                return true;
            }
        }

        return false;
    }

    private bool TryCopyValue(XmlNode node, string attribute, ref double sh)
    {
        string value = GetAttributeValue2(node, attribute);
        if (!string.IsNullOrEmpty(value))
        {
            double tmpSh;
            if (double.TryParse(value, out tmpSh))
            {
                sh = tmpSh;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    ///     Copies the panose byte array.
    /// </summary>
    /// <param name="node">
    ///     The source node.
    /// </param>
    /// <param name="attr">
    ///     The source attribute.
    /// </param>
    /// <returns>
    ///     The panose attributes as byte array.
    /// </returns>
    private byte[] GetPanoseChar10Value(XmlNode node, string attr)
    {
        string value = GetAttributeValue2(node, attr);
        if (string.IsNullOrEmpty(value))
            return null;

        Regex regex = new Regex(StringDecoder.GetString(1905194361));
        Match panoseMatch = regex.Match(value);
        if (!panoseMatch.Success)
            return null;

        string[] characters =
            panoseMatch.Groups[0].Value.Trim()
                .Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        byte[] result = new byte[10];

        int length = characters.Length > 10
            ? 10
            : characters.Length;
        for (int i = 0; i < length; i++)
        {
            if (characters[i].Length < 3)
            {
                result[i] = Convert.ToByte(characters[i]);
            }
            else
            {
                try
                {
                    var temp = Convert.ToInt32(characters[i]);
                    if (temp < 256)
                        result[i] = (byte)temp;
                }
                catch (Exception)
                {
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Copies the family name with the style into the full name.
    /// </summary>
    /// <param name="requiredFontStyle">The font style.</param>
    private void CopyFamilyName(string requiredFontStyle)
    {
        string fontFamily = ttfConvertFont.FontFamily;
        if (!string.IsNullOrEmpty(requiredFontStyle))
        {
            string style = requiredFontStyle.ToLower();
            if (style == StringDecoder.GetString(1905194065))
            {
                fontFamily += string.Format(StringDecoder.GetString(1905194389), StringDecoder.GetString(1905213855));
            }
            else if (style == StringDecoder.GetString(1905206415))
            {
                fontFamily += string.Format(StringDecoder.GetString(1905194389), StringDecoder.GetString(1905194400));
            }
            else if (style == StringDecoder.GetString(1905194379))
            {
                fontFamily += string.Format(StringDecoder.GetString(1905194389), StringDecoder.GetString(1905194413));
            }
        }

        ttfConvertFont.Name_FullFontName(fontFamily, false);
    }

    /// <summary>
    /// Gets the shared XML resolver.
    /// </summary>
    public static XmlUrlResolver GetXmlResolver()
    {
        if (_xmlUrlResolver == null)
            _xmlUrlResolver = new EmbeddedResourceResolver();

        return _xmlUrlResolver;
    }
}
