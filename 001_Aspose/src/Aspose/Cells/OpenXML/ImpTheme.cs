/*
 * Parses the XML bytes of a theme part into a DataTheme: its color scheme, its major and minor
 * font schemes, and the line and fill style lists of its format scheme. Read clears the theme.
 * Prepare then positions the reader on themeElements or on a themeOverride root, and ParseDoc
 * dispatches each clrScheme, fontScheme and fmtScheme child to its reader. Each reader writes
 * straight into the shared _dataTheme. When the root is wrong or no recognised scheme is found,
 * the theme is reset to defaults and Read reports false; on success the raw bytes can also be kept
 * on the theme.
 */
using System;
using Aspose.Cells.Drawing;
using System.Collections;
using Aspose.Cells.Xml;
using Aspose.Cells.Utility;
using Aspose.Cells.Rendering;
using System.IO;
using Aspose.Cells.Internal;
using System.Drawing;


namespace Aspose.Cells.OpenXML
{
    internal class ImpTheme
    {

        /// <summary>
        /// The theme being filled; every reader in the class writes into it rather than returning a
        /// new object.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataTheme _dataTheme = null;

        /// <summary>
        /// construct.
        /// </summary>
        internal ImpTheme(DataTheme theme)
        {
            _dataTheme = theme;
        }

        internal bool Read(byte[] data, bool kept)
        {
            // Null or empty input returns false before Clear runs, so the existing theme content
            // is left untouched.
            if (data == null || data.Length == 0)
            {
                return false;
            }
            // Clear runs before parsing so values from an earlier theme cannot survive into this
            // one.
            _dataTheme.Clear();
            using (var ms = new System.IO.MemoryStream(data))
            {
                Aspose.Cells.Xml.XmlTextReader rdr = new Aspose.Cells.Xml.XmlTextReader(ms);
                if (!ParseDoc(rdr))
                {
                    // A false result from ParseDoc replaces whatever was already read with
                    // FillDefault, so the theme holds defaults rather than partial data.
                    _dataTheme.FillDefault();
                    return false;
                }
            }
            // The original bytes are kept only when kept is true and parsing succeeded.
            if (kept) _dataTheme.KeptXml = data;
            return true;
        }

        private bool Prepare(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            rdr.MoveToContent();
            // An xmlns equal to the older DrawingML namespace only sets ThemeIsOldVersion; parsing
            // continues the same way.
            string ns = rdr.GetAttribute("xmlns", null);
            if (ns == "http://schemas.openxmlformats.org/drawingml/2006/3/main")
            {
                _dataTheme.ThemeIsOldVersion = true;
            }
            switch (rdr.LocalName)
            {
                // For a theme root, the reader steps into its children and stops on themeElements,
                // skipping any sibling before it; if themeElements is absent, false is returned
                // and Read falls back to defaults.
                case "theme":
                    rdr.Read();
                    while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
                    {
                        if (rdr.LocalName == "themeElements") return true;
                        rdr.Skip();
                    }
                    return false;
                // A themeOverride root carries the schemes directly, so the reader stays on the
                // root and ParseDoc's Read steps into its children.
                case "themeOverride":
                    return true;
                default:
                    return false;
            }
        }

        private bool ParseDoc(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (!Prepare(rdr)) return false;

            bool ok = false;
            // Read moves from themeElements, or the themeOverride root, into its first child, so
            // the loop sees the scheme elements as siblings.
            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "clrScheme":
                        // ok becomes true as soon as any of the three scheme kinds is present,
                        // even if reading it adds nothing; a document with only unknown children
                        // yields false.
                        ok = true;
                        ReadClrScheme(rdr);
                        break;
                    case "fontScheme":
                        ok = true;
                        ReadFontScheme(rdr);
                        break;
                    case "fmtScheme":
                        ok = true;
                        ReadFmtScheme(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            return ok;
        }

        private void ReadFmtScheme(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            // Any exception while reading the format scheme is swallowed, so the line and fill
            // lists keep what was added before the failure and ParseDoc still counts the scheme as
            // found.
            try
            {
                // One empty map is created per fmtScheme and shared by every blipFill in its fill
                // list.
                Hashtable relMap = new Hashtable();
                rdr.Read();
                while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        // Only the line and fill style lists are read; any other list in the
                        // format scheme is skipped.
                        case "lnStyleLst":
                            ReadLnStyleLst(rdr);
                            break;
                        case "fillStyleLst":
                            ReadFillStyleLst(rdr, relMap);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
            catch(Exception)
            { }

        }

        private void ReadFillStyleLst(Aspose.Cells.Xml.XmlTextReader rdr, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                // Each recognised fill kind is read into a new FillFormat and appended in document
                // order, while unrecognised children add nothing, so list positions count only
                // recognised fills; for example, noFill, an unknown element, then solidFill give
                // entries 0 and 1.
                Aspose.Cells.Drawing.FillFormat fill = null;
                if (rdr.LocalName == "noFill")
                {
                    fill = new FillFormat(null);
                    ImpShapeFormat.ReadNoFill(rdr, fill);
                }
                else if (rdr.LocalName == "solidFill")
                {
                    fill = new FillFormat(null);
                    ImpShapeFormat.ReadSolidFill(rdr, fill);
                }
                else if (rdr.LocalName == "pattFill")
                {
                    fill = new FillFormat(null);
                    ImpShapeFormat.ReadPattFill(rdr, fill);
                }
                else if (rdr.LocalName == "gradFill")
                {
                    fill = new FillFormat(null);
                    ImpShapeFormat.ReadGradFill(rdr, fill);
                }
                else if (rdr.LocalName == "blipFill")
                {
                    fill = new FillFormat(null);
                    ImpShapeFormat.ReadBlipFill(rdr, fill, relMap);
                }
                else
                {
                    rdr.Skip();
                }
                if (fill != null)
                {
                    _dataTheme.FillStyeList.Add(fill);
                }
            }
        }

        private void ReadLnStyleLst(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "ln")
                {
                    // The LineFormat is added before ReadLn fills it, so if ReadLn throws, the
                    // partly read line stays in LineStyleList.
                    LineFormat line = new LineFormat(null);
                    _dataTheme.LineStyleList.Add(line);
                    ImpShapeFormat.ReadLn(rdr, line);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        private void ReadFontScheme(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "majorFont":
                        {
                            // Each majorFont or minorFont replaces the whole scheme object, so a
                            // second occurrence overwrites the first.
                            this._dataTheme._themeFont._majorFont = ReadDataSchemeFont(rdr);
                            break;
                        }
                    case "minorFont":
                        {
                            this._dataTheme._themeFont._minorFont = ReadDataSchemeFont(rdr);
                            break;
                        }
                    default:
                        {
                            rdr.Skip();
                            break;
                        }

                }
            }
        }

        private DataFontScheme ReadDataSchemeFont(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // The scheme is created before the empty check, so a self-closing font element still
            // yields a fresh scheme rather than null.
            DataFontScheme font = new DataFontScheme();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return font;
            }
            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "latin":
                        {
                            string typeface = rdr.GetAttribute("typeface", null);
                            // A missing or empty typeface keeps the scheme's current value instead
                            // of storing an empty name; the ea and cs cases follow the same rule.
                            if (!string.IsNullOrEmpty(typeface))
                            {
                                font._latin = typeface;
                            }
                            rdr.Skip();
                            break;
                        }
                    case "ea":
                        {
                            string typeface = rdr.GetAttribute("typeface", null);
                            if (!string.IsNullOrEmpty(typeface))
                            {
                                font._ea = typeface;
                            }
                            rdr.Skip();
                            break;
                        }
                    case "cs":
                        {
                            string typeface = rdr.GetAttribute("typeface", null);
                            if (!string.IsNullOrEmpty(typeface))
                            {
                                font._cs = typeface;
                            }
                            rdr.Skip();
                            break;
                        }
                    case "font":
                        {
                            String script = rdr.GetAttribute("script", null);
                            String typeface = rdr.GetAttribute("typeface", null);
                            // A script-specific font needs both script and typeface; scripts that
                            // GetScriptCode maps to -1 are dropped, and a repeated script
                            // overwrites the earlier typeface.
                            if (script != null && typeface != null)
                            {
                                int iScript = this._dataTheme._themeFont.GetScriptCode(script);
                                if (iScript != -1)
                                {
                                    font._fontScriptMap[iScript] = typeface;
                                }
                            }
                            rdr.Skip();
                            break;
                        }
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return font;
        }

        private void ReadClrScheme(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // The clrScheme name attribute becomes the theme's Name; other attributes are ignored.
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "name")
                    {
                        this._dataTheme.Name = rdr.GetStringValue();
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                // Each child is one scheme slot named by its element, and that name is mapped to
                // an index in SchemeClrArr; a child that yields no color leaves its slot as Clear
                // left it, and a repeated slot name overwrites the earlier one.
                DataColorScheme color = this.ReadColorElm(rdr);
                if (color != null)
                {
                    int i = OpenXMLUtil.SchemeColorNameToIndex(color.Name);
                    this._dataTheme.SchemeClrArr[i] = color;
                }
            }
        }

        private DataColorScheme ReadColorElm(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            DataColorScheme dataColorScheme = new DataColorScheme();
            // The slot's element name is recorded before moving into its child, since the caller
            // needs it to find the array index.
            dataColorScheme.Name = rdr.LocalName;
            dataColorScheme.Color = Color.Empty;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                // A self-closing slot has no color child, so null is returned.
                return null;
            }
            rdr.Read();
            while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
            {
                string text = null;
                switch (rdr.LocalName)
                {
                    case "sysClr":
                        if (rdr.HasAttributes)
                        {
                            while (rdr.MoveToNextAttribute())
                            {
                                switch (rdr.LocalName)
                                {
                                    case "lastClr":
                                        text = rdr.GetStringValue();
                                        break;
                                    case "val":
                                        dataColorScheme.SysClrVal = rdr.GetStringValue();
                                        break;
                                }
                            }
                            rdr.MoveToElement();
                        }
                        // When val is present but lastClr is not, a fallback hex is used: white
                        // for window and black for every other system color, so val=windowText
                        // alone gives 000000. Without both val and lastClr, text stays null.
                        if (null != dataColorScheme.SysClrVal)
                        {
                            if (null == text)
                            {
                                if (dataColorScheme.SysClrVal == "window")
                                    text = "ffffff";
                                else
                                    text = "000000";
                            }
                        }
                        // IsSysColor is set even when no color value was found.
                        dataColorScheme.IsSysColor = true;
                        break;
                    case "srgbClr":
                        {
                            ArrayList atts = new ArrayList();
                            if (rdr.HasAttributes)
                            {
                                while (rdr.MoveToNextAttribute())
                                {
                                    // val holds the hex color; every other attribute is kept as a
                                    // DataAttribute list under KeepData.
                                    if ("val" == rdr.LocalName)
                                    {
                                        text = rdr.GetStringValue();
                                    }
                                    else
                                        atts.Add(new DataAttribute(rdr.LocalName, rdr.GetStringValue()));
                                }
                                rdr.MoveToElement();
                            }
                            if (atts.Count > 0) dataColorScheme.KeepData.Add(DataKeepType.AttrList, atts);
                            break;
                        }
                    default:
                        // Unknown color kinds are skipped, and continue bypasses the shared Skip
                        // below, which would otherwise skip the following sibling as well.
                        rdr.Skip();
                        continue;
                }
                if (text != null)
                {
                    // If several color children appear, the last one that carries a value decides
                    // the color.
                    dataColorScheme._color = OpenXMLUtil.SysColorFromARGBHexStr(text);
                }
                // Skip moves past the color child together with any modifier elements inside it,
                // which are not read.
                rdr.Skip();
            }
            // Only slots that resolved to a non-empty color are returned; null tells ReadClrScheme
            // to leave that slot unchanged.
            if (Aspose.Cells.Internal.Porting.PalColorUtil.IsEmpty(dataColorScheme.Color))
                return null;
            else return dataColorScheme;
        }

    }
}
