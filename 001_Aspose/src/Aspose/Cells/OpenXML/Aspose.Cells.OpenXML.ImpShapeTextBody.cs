/*
 * Parses DrawingML text-body XML of a shape into a FontSettingCollection. Body properties go to
 * its ShapeTextAlignment, and list styles are kept as raw XML to be parsed on demand into level
 * paragraphs. Each paragraph, run, line break and equation becomes an entry in the collection.
 * ReadTxBody drives an instance over one shared XmlTextReader, calling ReadP for each paragraph,
 * which calls the static readers for paragraph properties, runs and run properties. All text is
 * joined in one StringBuilder while startIndex tracks the character offset, so every run records
 * where its text begins and how long it is; each reader starts on its element and leaves the
 * cursor past that element's end.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Drawing.Texts;
using System.Text;
using System.Collections;
using System.IO;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Format;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// shape TextBody 字体对话框 中读取实例
    /// 主要对应于对象 Aspose.Cells.Drawing.Texts.FontSettingCollection（TextBody）
    /// 以及Aspose.Cells.Drawing.Texts.TextParagraph （FontSetting）
    /// </summary>
    internal class ImpShapeTextBody
    {
        /// <summary>
        /// Shared forward-only cursor. Every Read method starts on its element and must consume it
        /// fully, because the caller's loop resumes from wherever the cursor is left.
        /// </summary>
        [CXXRawPointerMember]
        XmlTextReader rdr;
        /// <summary>
        /// Target collection; paragraphs, runs, line breaks and equation paragraphs are appended to
        /// it in document order.
        /// </summary>
        [CXXRawPointerMember]
        Aspose.Cells.Drawing.Texts.FontSettingCollection txo;
        /// <summary>
        /// Maps relationship ids to DataRelationship entries, used to resolve picture bullets and
        /// fills; the static readers also accept null here.
        /// </summary>
        [CXXRawPointerMember]
        Hashtable relMap;
        /// <summary>
        /// Character offset in the joined text where the next entry starts; it grows by each run's
        /// text length and by one for every line break or paragraph separator.
        /// </summary>
        int startIndex;
        /// <summary>
        /// Holds the plain text of all runs, with "\n" for each line break and between paragraphs;
        /// its content becomes the collection's text at the end of ReadTxBody.
        /// </summary>
        StringBuilder sb;
        [CXXRawPointerMember]
        WorksheetCollection sheets;
        /// <summary>
        /// Owner of the text body, taken from the collection at construction.
        /// </summary>
        [CXXRawPointerMember]
        object parent;
        /// <summary>
        /// Font reference from the shape's style, or null when the shape has no style.
        /// </summary>
        [CXXRawPointerMember]
        Drawing.StyleMatrixReference FontRef = null;
        /// <summary>
        /// The reader should be positioned on the txBody element before ReadTxBody is called.
        /// </summary>
        internal ImpShapeTextBody(WorksheetCollection sheets, XmlTextReader rdr, Shape shape, Aspose.Cells.Drawing.Texts.FontSettingCollection textBody, Hashtable relMap)
        {
            this.sheets = sheets;
            this.rdr = rdr;
            this.txo = textBody;
            this.relMap = relMap;
            this.sb = new StringBuilder();
            this.parent = textBody.Parent;
            this.FontRef = shape.m_ShapeStyle == null ? null : shape.m_ShapeStyle.FontRef;
        }
        /// <summary>
        /// Paragraph being filled. It stays null until the first p element, which lets ReadTxBody
        /// reuse the collection's existing first paragraph instead of adding a new one.
        /// </summary>
        TextParagraph p = null;
        /// <summary>
        /// Reads one txBody element. Example: paragraphs "ab" and "c" give a run at 0 of length 2;
        /// the separator makes that run length 3 and moves startIndex to 3; the second paragraph
        /// and its run start at 3, the run with length 1, and the text is "ab\nc".
        /// </summary>
        internal void ReadTxBody()
        {
            // A self-closing body has no children; Skip moves past it and leaves the collection
            // untouched.
            if (rdr.IsEmptyElement)
            {
                this.rdr.Skip();
                return;
            }
            // Steps from the start tag into the content; MoveToNextElement then stops at each
            // child element and returns false at the closing tag.
            this.rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (this.rdr.LocalName)
                {
                    case "bodyPr":
                        // Body properties set margins, overflow, anchoring, autofit and 3-D
                        // settings on the collection's alignment object.
                        ImpShapeTextBody.ReadBodyPr(this.rdr, this.txo.TextAlignment);
                        break;
                    case "lstStyle":
                        // The list style is stored as raw XML, not parsed here;
                        // ReadLstStyle(styles, txo) can parse it later.
                        this.txo.LevelTextStyles.m_Xml = this.rdr.ReadOuterXml();
                        break;
                    case "p":
                        if (this.p == null)
                        {
                            this.p = this.txo.FirstParagraph;
                        }
                        else
                        {
                            // Paragraphs after the first are separated by a newline, and that
                            // character is counted into the last entry's length, so every
                            // character of the text belongs to some entry.
                            this.sb.Append("\n");
                            // The last entry can be the previous paragraph's last run, a line
                            // break, an equation, or the paragraph itself when it had no runs.
                            FontSetting fs = this.txo[this.txo.Count - 1];
                            fs.m_Length++;
                            this.startIndex++;
                            // When the previous paragraph is still the last entry, it got no runs,
                            // so its end-of-paragraph font, if any, becomes its font.
                            if (fs == this.p)
                            {
                                if (this.p._EndFont != null)
                                {
                                    this.p.m_Font = this.p._EndFont;
                                }
                            }
                            // The new paragraph starts right after the separator with zero length.
                            this.p = new TextParagraph(this.startIndex, 0, this.sheets.Workbook, this.txo);
                            this.txo.Add(this.p);
                        }

                        // isAlternate is false, so ReadP clears HasDefFont before reading the
                        // paragraph.
                        this.ReadP(this.p, false);
                        break;
                    default:
                        this.rdr.Skip();
                        break;
                }
            }

            // When there is no text at all, the text is left unchanged for a single entry but set
            // to empty when there are several entries.
            if (this.sb.Length > 0)
                this.txo.m_text = this.sb.ToString(0, this.sb.Length);
            else if (this.txo.Count > 1)
                this.txo.m_text = string.Empty;

            // Same end-font rule as above, for the last paragraph: it applies only when no entry
            // followed it.
            if (this.p == this.txo[this.txo.Count - 1])
            {
                if (this.p._EndFont != null)
                {
                    this.p.m_Font = this.p._EndFont;
                }
            }
            // The first entry may take the font of the second when the second's Type is not
            // TextParagraph. With exactly two entries the second must also have a font set; with
            // three or more the first paragraph must have no default font.
            switch (this.txo.Count)
            {
                case 0:
                case 1:
                    break;
                case 2:
                    if (this.txo[1].Type != TextNodeType.TextParagraph && this.txo[1].m_Font != null)
                    {
                        this.txo[0].m_Font = this.txo[1].Font;
                    }

                    break;
                default:
                    // HasDefFont is true only when the first paragraph's pPr had a non-empty
                    // defRPr; a defRPr directly under p does not set it.
                    if (!this.txo.FirstParagraph.HasDefFont && this.txo[1].Type != TextNodeType.TextParagraph)
                    {
                        this.txo[0].m_Font = this.txo[1].Font;
                    }

                    break;
            }
        }

        /// <summary>
        /// Parses list-style XML stored earlier in m_Xml. Read moves the new reader onto the root
        /// element, which the overload below expects.
        /// </summary>
        internal static void ReadLstStyle(Aspose.Cells.Drawing.Texts.LevelTextStyleCollection styles, Drawing.Texts.FontSettingCollection txo)
        {
            XmlTextReader reader = PalXmlStreamUtil.CreateXmlReader(styles.m_Xml, false);
            reader.WhitespaceHandling = WhitespaceHandling.None;
            reader.Read();
            ReadLstStyle(reader, styles, txo);
        }
        /// <summary>
        /// Each lvl1pPr to lvl9pPr element becomes a zero-length paragraph added in document order,
        /// so its position in styles follows element order, not the digit in the name. ReadPPr gets
        /// no relationship map, so picture bullets are not resolved here.
        /// </summary>
        internal static void ReadLstStyle(XmlTextReader rdr, Aspose.Cells.Drawing.Texts.LevelTextStyleCollection styles, Aspose.Cells.Drawing.Texts.FontSettingCollection txo)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "lvl1pPr":
                    case "lvl2pPr":
                    case "lvl3pPr":
                    case "lvl4pPr":
                    case "lvl5pPr":
                    case "lvl6pPr":
                    case "lvl7pPr":
                    case "lvl8pPr":
                    case "lvl9pPr":
                        Aspose.Cells.Drawing.Texts.TextParagraph p = new TextParagraph(0, 0, txo.Sheets.Workbook, txo);
                        ReadPPr(rdr, p, null);
                        styles.Add(p);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a bodyPr element, attributes first and then child elements. Attributes that are
        /// absent leave the current values unchanged.
        /// </summary>
        internal static void ReadBodyPr(XmlTextReader rdr, Aspose.Cells.Drawing.Texts.ShapeTextAlignment textAlignment)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "lIns":
                            // Insets are stored as read from the XML, with no unit conversion
                            // here.
                            textAlignment.LeftMargin = rdr.GetIntValue(0);
                            break;
                        case "tIns":
                            textAlignment.TopMargin = rdr.GetIntValue(0);
                            break;
                        case "rIns":
                            textAlignment.RightMargin = rdr.GetIntValue(0);
                            break;
                        case "bIns":
                            textAlignment.BottomMargin = rdr.GetIntValue(0);
                            break;
                        case "vertOverflow":
                            // Overflow, anchor and vertical-type strings are mapped to enums by
                            // OpenXMLUtil helpers.
                            textAlignment.TextVerticalOverflow = OpenXMLUtil.TextOverflowTypeFromString(rdr.Value0);
                            break;
                        case "horzOverflow":
                            textAlignment.TextHorizontalOverflow = OpenXMLUtil.TextOverflowTypeFromString(rdr.Value0);
                            break;
                        case "anchor":
                            textAlignment.TextVerticalAlignment = OpenXMLUtil.AlignFromChartTextAnchorString(rdr.Value0);
                            break;
                        case "anchorCtr":
                            // The XML only has a centering flag: true maps to Center, and false
                            // maps to Left.
                            textAlignment.TextHorizontalAlignment = rdr.GetBooleanValue(false) ? TextAlignmentType.Center : TextAlignmentType.Left;
                            break;
                        case "vert":
                            textAlignment.TextVerticalType = OpenXMLUtil.TextVerticalTypeFromString(rdr.Value0);
                            break;
                        case "wrap":
                            // Text wraps unless the value is exactly "none"; a null value also
                            // counts as wrapped.
                            textAlignment.IsTextWrapped = rdr.IsNullValue || !rdr.ValueEquals("none");
                            break;
                        case "upright":
                            // upright set to true keeps text upright, so the flag is stored
                            // inverted as RotateTextWithShape.
                            textAlignment.RotateTextWithShape = !rdr.GetBooleanValue(false);
                            break;
                        case "rot":
                            int rot = rdr.GetIntValue(0);
                            // Rotation is stored only when the value parsed, so a malformed rot
                            // keeps the existing rotation.
                            if (rdr.IsValidValue)
                            {
                                textAlignment.m_textRotation = rot;
                            }
                            break;
                        case "fromWordArt":
                            textAlignment.FromWordArt = rdr.GetBooleanValue(false);
                            break;
                        case "numCol":
                            // The column count falls back to 1, the spacing and right-to-left flag
                            // to 0 and false.
                            textAlignment.NumberOfColumns = rdr.GetIntValue(1);
                            break;
                        case "spcCol":
                            textAlignment.SpaceOfColumns = rdr.GetIntValue(0);
                            break;
                        case "rtlCol":
                            textAlignment.ColumnsRightToLeft = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }

                }
                // Returns from the last attribute to the element, so the empty check and Read
                // below act on bodyPr itself.
                rdr.MoveToElement();
            }


            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "spAutoFit":
                        // Autofit children are marker elements; Skip consumes each one.
                        textAlignment.AutoSize = true;
                        rdr.Skip();
                        break;
                    case "noAutofit":
                        textAlignment.AutoSize = false;
                        rdr.Skip();
                        break;
                    case "normAutofit":
                        // Existing scale and line-spacing reduction values are kept when their
                        // attributes are absent.
                        textAlignment.ShrinkToFit = true;
                        textAlignment.ShrinkFontScale = rdr.GetAttributeIntValue("fontScale", null, textAlignment.ShrinkFontScale);
                        textAlignment.ShrinkLineSpaceReduction = rdr.GetAttributeIntValue("lnSpcReduction", null, textAlignment.ShrinkLineSpaceReduction);
                        rdr.Skip();
                        break;
                    case "prstTxWarp":
                        // ReadPrst consumes the whole prstTxWarp element, including its adjust
                        // values.
                        ImpShapeTextBody.ReadPrst(rdr, textAlignment.TextWarp);
                        break;
                    case "scene3d":
                        // 3-D scene and shape properties are kept as raw outer XML; ReadOuterXml
                        // also moves the cursor past the element.
                        textAlignment.GetReadThreeDFormat().m_Scene3DXml = rdr.ReadOuterXml();
                        break;
                    case "sp3d":
                        textAlignment.GetReadThreeDFormat().m_Sp3DXml = rdr.ReadOuterXml();
                        break;
                    case "flatTx":
                        // The z attribute defaults to 0 when absent.
                        int z = rdr.GetAttributeIntValue("z", null, 0);
                        textAlignment.FlatTxZ = z;
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the XML held in the geometry's m_Xml, then sets m_Xml to null.
        /// </summary>
        internal static void ReadPrst(string xml, PresetGeometry geometry)
        {
            XmlTextReader reader = PalXmlStreamUtil.CreateXmlReader(geometry.m_Xml, false);
            reader.WhitespaceHandling = WhitespaceHandling.None;
            reader.Read();
            ReadPrst(reader, geometry);
            geometry.m_Xml = null;
        }

        internal static void ReadPrst(XmlTextReader rdr, PresetGeometry geometry)
        {
            // prst maps to the shape type; when absent the type is left as it is.
            string s = rdr.GetAttribute("prst", null);
            if (s != null)
                geometry.m_type = OpenXMLUtil.AutoShapeTypeFromString(s);

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // Only the adjust-value list is read; other children are skipped.
                if (rdr.LocalName == "avLst")
                    ImpShapeTextBody.ReadAvLst(rdr, geometry);
                else
                    rdr.Skip();
            }
        }

        /// <summary>
        /// Every gd child adds one ShapeGuide built from its name and fmla strings, either of which
        /// may be null; other children are ignored.
        /// </summary>
        internal static void ReadAvLst(XmlTextReader rdr, Geometry geometry)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "gd")
                {
                    string attr1 = rdr.GetAttribute("name", null);
                    string attr2 = rdr.GetAttribute("fmla", null);
                    ShapeGuide guide = new ShapeGuide(attr1, attr2);
                    geometry.ShapeAdjustValues.Add(guide);
                }
                // Skip runs for gd too, moving past it after its attributes are read.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads every Choice child into the same paragraph as if it were paragraph content, so
        /// runs inside it are added to the text; Fallback and other children are skipped.
        /// </summary>
        internal void ReadAlternateContent(Aspose.Cells.Drawing.Texts.TextParagraph p, string nodeName)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "Choice")
                {
                    // isAlternate true keeps the paragraph's HasDefFont as it already is.
                    ReadP(p, true);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }
        /// <summary>
        /// Reads one paragraph's children in order; runs and breaks are appended to the collection
        /// and to the shared text at startIndex.
        /// </summary>
        internal void ReadP(TextParagraph p, bool isAlternate)
        {
            if (!isAlternate)
            {
                // Reset for each real paragraph, so only a defRPr in this paragraph's pPr sets it
                // again.
                p.HasDefFont = false;
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "pPr":
                        ReadPPr(rdr, p, this.relMap);
                        break;
                    case "br":
                        // A break is a one-character entry at startIndex. Its rPr is read into the
                        // break entry, and the appended newline keeps the text in step with that
                        // length.
                        FontSetting breakLine = new TextLineBreak(this.startIndex, 1, this.txo.Sheets, this.txo);
                        this.txo.Add(breakLine);
                        string txt = ReadR(this.rdr, breakLine, this.relMap);
                        this.sb.Append("\n");
                        this.startIndex++;
                    break;
                    case "r":
                    case "fld":
                        // A run is added with zero length first. Its length and startIndex grow
                        // only when it has text, so an empty run stays zero-length and the next
                        // run shares its start.
                        FontSetting fs = this.txo.Add(this.startIndex, 0);
                        string strText = ReadR(this.rdr, fs, this.relMap);
                        if (strText != null && strText.Length > 0)
                        {
                            fs.m_Length = strText.Length;
                            this.sb.Append(strText);
                            this.startIndex += strText.Length;
                        }
                        break;
                    case "defRPr":
                        // An empty defRPr with no attributes carries nothing and is only skipped.
                        if (IsEmptyNode(rdr))
                            rdr.Skip();
                        else
                            ReadRPr(rdr, p.TextOptions, relMap, false);
                        break;
                    case "endParaRPr":
                        // The end-of-paragraph run properties are read into EndFont0 under the
                        // same empty-node rule.
                        if (IsEmptyNode(rdr))
                            rdr.Skip();
                        else
                            ReadRPr(rdr, p.EndFont0, relMap, false);
                        break;
                    case "m":
                        // An equation becomes its own entry linked to this paragraph; it adds
                        // nothing to the text or to startIndex.
                        EquationNodeParagraph eqp = new EquationNodeParagraph(this.sheets.Workbook, null, p);
                        this.txo.Add(eqp);
                        ImpEquationBody.ReadM(rdr, eqp, this.relMap);
                        break;
                    case "AlternateContent":
                        // Choice content is read into this same paragraph.
                        this.ReadAlternateContent(p, "p");
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }


        /// <summary>
        /// True only for a self-closing element with no attributes; an element written as an open
        /// and close tag pair does not count as empty here.
        /// </summary>
        private static bool IsEmptyNode(XmlTextReader rdr)
        {
            return rdr.HasAttributes == false && rdr.IsEmptyElement;
        }

        /// <summary>
        /// 读取一段
        /// </summary>
        /// <returns>是否有defFont</returns>
        private static bool ReadPPr(XmlTextReader rdr, TextParagraph p, Hashtable relMap)
        {
            // The result reports whether a non-empty defRPr was found; in that case the
            // paragraph's HasDefFont is also set to true.
            bool ret = false;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "algn":
                            p.AlignmentType = OpenXMLUtil.AlignFromChartTextAlignTypeString(rdr.Value0);
                            break;
                        case "defTabSz":
                            // Tab size, indents and margins are stored in EMU as read, without
                            // conversion.
                            p.DefaultTabSizeEmu = rdr.GetIntValue(0);
                            break;
                        case "fontAlgn":
                            p.FontAlignType = OpenXMLUtil.TextFontAlignTypeFromString(rdr.Value0);
                            break;
                        case "indent":
                            //first-line indent
                            p.FirstLineIndentEmu = rdr.GetIntValue(0);
                            break;
                        case "lvl":
                            p.Level = rdr.GetIntValue(0);
                            break;
                        case "marL":
                            p.LeftMarginEmu = rdr.GetIntValue(0);
                            break;
                        case "marR":
                            p.RightMarginEmu = rdr.GetIntValue(0);
                            break;
                        case "hangingPunct":
                            p.IsHangingPunctuation = rdr.GetBooleanValue(false);
                            break;
                        case "eaLnBrk":
                            p.IsEastAsianLineBreak = rdr.GetBooleanValue(false);
                            break;
                        case "latinLnBrk":
                            p.IsLatinLineBreak = rdr.GetBooleanValue(false);
                            break;
                        case "rtl":
                            p.IsRightToLeft = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                }
                // Back to the element before the empty check, as in ReadBodyPr.
                rdr.MoveToElement();
            }


            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return ret;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "defRPr":
                        if (IsEmptyNode(rdr))
                            rdr.Skip();
                        else
                        {
                            ret = true;
                            p.HasDefFont = true;
                            ReadRPr(rdr, p.TextOptions, relMap, false);
                        }
                        break;
                    case "buAutoNum":
                        // Type is set before _Value is cast, and the cast expects an auto-numbered
                        // value once Type is AutoNumbered. A missing startAt or type leaves that
                        // field unchanged.
                        string startAt = rdr.GetAttribute("startAt", null);
                        string type = rdr.GetAttribute("type", null);
                        p.Bullet.Type = BulletType.AutoNumbered;
                        AutoNumberedBulletValue val = (AutoNumberedBulletValue)p.Bullet._Value;
                        if (startAt != null)
                        {
                            val.StartAt = OpenXMLUtil.ParseInt(startAt);
                        }
                        if (type != null)
                        {
                            val.AutonumberScheme = OpenXMLUtil.TextAutonumberSchemeFromString(type);
                        }
                        rdr.Skip();
                        break;
                    case "buBlip":
                        // An empty buBlip has nothing to resolve; continue moves on to the next
                        // child of pPr.
                        if (rdr.IsEmptyElement)
                        {
                            rdr.Skip();
                            continue;
                        }
                        else
                        {
                            rdr.Read();
                        }
                        while (PalXmlUtil.MoveToNextElement(rdr))
                        {
                            switch (rdr.LocalName)
                            {
                                case "blip":
                                    // The embed id is read from the relationships namespace;
                                    // without it the blip is skipped.
                                    string embedId = rdr.GetAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                                    if (embedId == null)
                                    {
                                        rdr.Skip();
                                        // This break leaves the inner switch only; the inner loop
                                        // goes on with the next child of buBlip.
                                        break;
                                    }
                                    if (relMap != null)
                                    {
                                        // The bullet becomes a picture only when the id is found
                                        // in the map; otherwise the bullet type is left unchanged.
                                        object oRel = relMap[embedId];
                                        if (oRel != null)
                                        {
                                            DataRelationship rel = (DataRelationship)oRel;
                                            p.Bullet.Type = BulletType.Picture;
                                            PictureBulletValue pictureValue = (PictureBulletValue)p.Bullet._Value;
                                            pictureValue.RefImageIndex = rel.GetRefImageIndex(true);
                                        }
                                    }
                                    rdr.Skip();
                                    break;
                                default:
                                    rdr.Skip();
                                    break;
                            }
                        }
                        break;
                    case "buClr":
                        InternalColor color = ImpColor.ReadColor(rdr);
                        p.Bullet.InternalColor = color;
                        break;
                    case "buClrTx":
                        // Follow-text markers are empty elements; Skip consumes them.
                        p.Bullet.IsColorFollowedText = true;
                        rdr.Skip();
                        break;
                    case "buFont":
                        // The bullet typeface is read in place; ReadTypeFace first resets
                        // PitchFamily and Charset.
                        ReadTypeFace(rdr, p.Bullet.TypefaceNode);
                        break;
                    case "buFontTx":
                        p.Bullet.IsFontFollowedText = true;
                        rdr.Skip();
                        break;
                    case "buNone":
                        p.Bullet.Type = BulletType.None;
                        rdr.Skip();
                        break;
                    case "buChar":
                        string bn = rdr.GetAttribute("char", null);
                        p.Bullet.Type = BulletType.Character;
                        CharacterBulletValue cbv = (CharacterBulletValue)p.Bullet._Value;
                        // The bullet character is the first character of the char attribute.
                        cbv._Character = bn[0];
                        rdr.Skip();
                        break;
                    case "buSzPct":
                        string buSzPct = rdr.GetAttribute("val", null);
                        p.Bullet._SizeType = BulletSizeType.Percentage;
                        if (buSzPct != null)
                        {
                            // Percentage and point sizes are both stored as the raw integer from
                            // val, with the size type telling them apart.
                            p.Bullet._Size = OpenXMLUtil.ParseInt(buSzPct);
                        }
                        rdr.Skip();
                        break;
                    case "buSzPts":
                        string buSzPts = rdr.GetAttribute("val", null);
                        p.Bullet._SizeType = BulletSizeType.Points;
                        if (buSzPts != null) p.Bullet._Size = OpenXMLUtil.ParseInt(buSzPts);
                        rdr.Skip();
                        break;
                    case "buSzTx":
                        p.Bullet._SizeType = BulletSizeType.FollowText;
                        rdr.Skip();
                        break;
                    case "lnSpc":
                        // Only line spacing sets HasLnSpc; the before and after spacing cases do
                        // not.
                        SpaceSize ss = ReadSpace(rdr);
                        if (ss != null)
                        {
                            p.LineSpaceSizeType = ss.Type;
                            p._LineSpaceEmu = ss.Size;
                            p.HasLnSpc = true;
                        }
                        break;
                    case "spcAft":
                        SpaceSize saft = ReadSpace(rdr);
                        if (saft != null)
                        {
                            p.SpaceAfterSizeType = saft.Type;
                            p._SpaceAfterEmu = saft.Size;
                        }
                        break;
                    case "spcBef":
                        SpaceSize sb = ReadSpace(rdr);
                        if (sb != null)
                        {
                            p.SpaceBeforeSizeType = sb.Type;
                            p._SpaceBeforeEmu = sb.Size;
                        }
                        break;
                    case "tabLst":
                        ImpShapeTextBody.ReadParagraphStops(rdr, p);
                        break;
                    case "extLst":
                        // The extension list is kept as raw outer XML.
                        p.ExtLst = rdr.ReadOuterXml();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Each tab child adds a stop in document order; an absent algn defaults to Center and an
        /// absent pos to 0.
        /// </summary>
        internal static void ReadParagraphStops(XmlTextReader rdr, TextParagraph p)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "tab":
                        string tabStyle = rdr.GetAttribute("algn", null);
                        TextTabAlignmentType algn = TextTabAlignmentType.Center;
                        if (tabStyle != null)
                            algn = OpenXMLUtil.TextTabAlignmentTypeFromString(tabStyle);

                        int pos = rdr.GetAttributeIntValue("pos", null, 0);

                        p.Stops.InnerAdd(algn, pos);

                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }


            }
        }

        /// <summary>
        /// Returns null for an empty element or when there is no spcPct or spcPts child; if both
        /// appear, the last one wins because each creates a new SpaceSize.
        /// </summary>
        internal static SpaceSize ReadSpace(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            SpaceSize spaceSize = null;

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "spcPct":
                        spaceSize = new SpaceSize();
                        spaceSize.Type = LineSpaceSizeType.Percentage;
                        string attrval = rdr.GetAttribute("val", null);
                        if (attrval != null)
                            spaceSize.Size = OpenXMLUtil.ParsePercentageTo100000ths(attrval);
                        rdr.Skip();
                        break;
                    case "spcPts":
                        spaceSize = new SpaceSize();
                        spaceSize.Type = LineSpaceSizeType.Points;
                        // The point value falls back to the new SpaceSize's default size when val
                        // is absent.
                        spaceSize.Size = rdr.GetAttributeIntValue("val", null, spaceSize.Size);
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            return spaceSize;
        }

        /// <summary>
        /// Reads a run or field. Its rPr goes into the run's TextOptions, and the result is the
        /// text of the last t child, or null when there is none or the element is empty.
        /// </summary>
        internal static string ReadR(XmlTextReader rdr, FontSetting textRun, Hashtable relMap)
        {
            string strText = null;

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return strText;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "rPr":
                        if (IsEmptyNode(rdr))
                        {
                            rdr.Skip();
                        }
                        else
                        {
                            ReadRPr(rdr, textRun.TextOptions, relMap, false);
                        }
                        break;
                    case "t":
                        // _Preserve is set only around reading t and cleared right after, so the
                        // setting does not carry into later reads.
                        rdr._Preserve = true;
                        strText = rdr.ReadStringElement();
                        rdr._Preserve = false;
                        break;

                    default:
                        rdr.Skip();
                        break;
                }

            }
            return strText;
        }


        /// <summary>
        /// Same structure as the run reader above, for an equation text run: properties go to
        /// TextFont, and the last t text is stored on the node.
        /// </summary>
        internal static void ReadR(XmlTextReader rdr, Aspose.Cells.Drawing.Equations.TextRunEquationNode textRun, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "rPr":
                        if (IsEmptyNode(rdr))
                        {
                            rdr.Skip();
                        }
                        else
                        {
                            ReadRPr(rdr, textRun.TextFont, relMap, false);
                        }
                        break;
                    case "t":
                        rdr._Preserve = true;
                        textRun.Text = rdr.ReadStringElement();
                        rdr._Preserve = false;
                        break;
                    default:
                        rdr.Skip();
                        break;
                }

            }
        }

        /// <summary>
        /// Reads an rPr-style element into textFont. With ignoreAttrs true the attributes are not
        /// read, and only child elements such as fills, lines, effects and typefaces are applied.
        /// </summary>
        internal static void ReadRPr(XmlTextReader rdr, Aspose.Cells.Drawing.Texts.TextOptions textFont, Hashtable relMap, bool ignoreAttrs)
        {
            bool hasSolidFill;

            if (!ignoreAttrs)
            {
                if (rdr.HasAttributes)
                {
                    while (rdr.MoveToNextAttribute())
                    {
                        switch (rdr.LocalName)
                        {
                            case "altLang":
                                textFont.InnerAlternativeLanguage = LangCode.GetLangCode(rdr.Value0);
                                break;
                            case "lang":
                                textFont.InnerLanguage = LangCode.GetLangCode(rdr.Value0);
                                break;
                            case "sz":
                                // sz is in hundredths of a point: sz="1100" gives 11.0.
                                textFont.SetReadDoubleSize(rdr.GetIntValue(0) / 100d);
                                break;
                            case "u":
                                textFont.Underline = OpenXMLUtil.FontUnderlineTypeFromTextUnderLineTypeString_Chart(rdr.Value0);
                                break;
                            case "b":
                                textFont.IsBold = rdr.GetBooleanValue(false);
                                break;
                            case "i":
                                textFont.IsItalic = rdr.GetBooleanValue(false);
                                break;
                            case "strike":
                                // Strike and caps values other than the two listed leave the
                                // current setting unchanged.
                                if (rdr.ValueEquals("sngStrike"))
                                {
                                    textFont.StrikeType = TextStrikeType.Single;
                                }
                                else if (rdr.ValueEquals("dblStrike"))
                                {
                                    textFont.StrikeType = TextStrikeType.Double;
                                }
                                break;
                            case "cap":
                                if (rdr.ValueEquals("small"))
                                {
                                    textFont.CapsType = TextCapsType.Small;
                                }
                                else if (rdr.ValueEquals("all"))
                                {
                                    textFont.CapsType = TextCapsType.All;
                                }
                                break;
                            case "kern":
                                textFont.KerningPercentage = rdr.GetIntValue(0);
                                break;
                            case "spc":
                                textFont.SpacingPercentage = rdr.GetIntValue(0);
                                break;
                            case "baseline":
                                //super/sub script
                                string val = rdr.Value0;
                                if (val.EndsWith("%"))
                                {
                                    double dp = OpenXMLUtil.ParseDouble(val.Substring(0, val.Length - 1));
                                    textFont.BaseLine = (int)(dp * 1000);
                                }
                                else
                                {
                                    textFont.BaseLine = OpenXMLUtil.ParseInt(val);
                                }
                                break;
                            case "normalizeH":
                                textFont.IsNormalizeHeights = rdr.GetBooleanValue(false);
                                break;
                            case "kumimoji":
                                textFont.IsVerticalText = rdr.GetBooleanValue(false);
                                break;
                            case "dirty":
                                textFont.IsDirty = rdr.GetBooleanValue(false);
                                break;
                            case "err":
                                textFont.IsSpellingError = rdr.GetBooleanValue(false);
                                break;
                            // These attributes are recognized, but nothing is stored for them.
                            case "smtClean":
                                //IsSmartTagClean
                                break;
                            case "smtId":
                                //SmartTag
                                break;
                            case "bmk":
                                //Bookmark
                                break;
                            case "noProof":
                                //IsProofDisabled
                                break;
                        }
                    }
                    rdr.MoveToElement();
                }
            }


            hasSolidFill = false;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "blipFill":
                        // Each fill kind is handled by ImpShapeFormat and written into the fill of
                        // the font's format.
                        ImpShapeFormat.ReadBlipFill(rdr, textFont.InnnerFormat.Fill, relMap);
                        break;
                    case "gradFill":
                        ImpShapeFormat.ReadGradFill(rdr, textFont.InnnerFormat.Fill);
                        break;
                    case "noFill":
                        ImpShapeFormat.ReadNoFill(rdr, textFont.InnnerFormat.Fill);
                        break;
                    case "solidFill":
                        ImpShapeFormat.ReadSolidFill(rdr, textFont.InnnerFormat.Fill);

                        // A solid fill is also the font color, so the FontColor flag is set as
                        // well as the fill.
                        textFont.SetStyleFlag(StyleModifyFlag.FontColor);
                        hasSolidFill = true;
                        break;
                    case "pattFill":
                        ImpShapeFormat.ReadPattFill(rdr, textFont.InnnerFormat.Fill);
                        break;
                    case "ln":
                        ImpShapeFormat.ReadLn(rdr, textFont.InnnerFormat.Line);
                        break;
                    case "grpFill":
                        // grpFill only sets the fill type; the element is skipped.
                        textFont.InnnerFormat.FillType = FillType.Group;
                        rdr.Skip();
                        break;
                    case "effectDag":
                        ImpShapeFormat.ReadEffectDag(rdr, textFont.InnnerFormat);
                        break;
                    case "effectLst":
                        ImpShapeFormat.ReadEffectLst(rdr, textFont.InnnerFormat.EffectContainer);
                        break;
                    case "uFillTx":
                        textFont.IsUnderlineFillAsText = true;
                        rdr.Skip();
                        break;
                    case "uFill":
                        // The underline fill is reduced to a single solid color.
                        textFont._UnderlineColor = ImpShapeFormat.ReadSolidFillcolor(rdr);
                        break;
                    case "cs":
                    case "ea":
                    case "latin":
                    case "sym":
                        // Each script-specific font is added under its element name and then
                        // filled by ReadTypeFace, which also consumes the element.
                        TextTypeface f = textFont.Typefaces.Add(rdr.LocalName);
                        ReadTypeFace(rdr, f);
                        break;
                    // Highlight, hyperlinks and underline lines are skipped without storing
                    // anything.
                    case "highlight":
                        rdr.Skip();
                        break;
                    case "hlinkClick":
                        rdr.Skip();
                        break;
                    case "hlinkMouseOver":
                        rdr.Skip();
                        break;
                    case "uLn":
                        rdr.Skip();
                        break;
                    case "uLnTx":
                        //IsUnderlineLineAsText
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            if (textFont.m_Format == null && !hasSolidFill && textFont.Parent is Shape)
            {

                string s = new string(rdr.chars);
                Shape shape = (Shape)textFont.Parent;
            }
        }

        /// <summary>
        /// PitchFamily and Charset are reset to 0 and 1 before reading, so attributes absent from
        /// the element take these values instead of earlier ones. MoveToElement and Skip at the end
        /// consume the whole element, including any children.
        /// </summary>
        internal static void ReadTypeFace(XmlTextReader rdr, Aspose.Cells.Drawing.Texts.TextTypeface f)
        {
            f.PitchFamily = 0;
            f.Charset = 1;
            while (rdr.MoveToNextAttribute())
            {
                switch (rdr.LocalName)
                {
                    case "typeface":
                        f.Name = rdr.GetStringValue();
                        break;
                    case "panose":
                        f.Panose = rdr.GetStringValue();
                        break;
                    case "pitchFamily":
                        // pitchFamily is narrowed to a byte.
                        f.PitchFamily = (byte)rdr.GetIntValue(0);
                        break;
                    case "charset":
                        f.Charset = rdr.GetIntValue(0);
                        break;
                }
            }
            rdr.MoveToElement();
            rdr.Skip();
        }

        /// <summary>
        /// Loads a preset WordArt style from an embedded resource read line by line. The style's
        /// numeric value picks the line, which is parsed with ReadRPr into textFont.
        /// </summary>
        internal static void ReadWordArt(PresetWordArtStyle type, FontSettingCollection textBody, TextOptions textFont, bool ignorAttrs)
        {
            int typenumber = (int)type;
            //load style into font
            int i = 1;
            if (textBody != null) textBody[0].TextHorizontalAlignment = TextAlignmentType.Center;//the text should be in the center
            System.IO.Stream file = PalResourceUtil.GetWordArtStyle();
            System.IO.StreamReader sr = new System.IO.StreamReader(file);
            string line = null;
            while (i <= typenumber)
            {
                line = sr.ReadLine();
                i++;
            }
            // Read moves onto the fragment's root element, as ReadRPr expects; relMap is null, so
            // no relationship lookups happen.
            XmlTextReader rdr = XmlTextReader.CreateXmlReader(line, false);
            rdr.Read();
            ReadRPr(rdr, textFont, null, ignorAttrs);

            // Without a text body only the font is loaded.
            if (textBody == null) { sr.Close(); return; }
            //if not return, load 3d style into textbody
            if (typenumber == 5) typenumber = 21;
            else if (typenumber == 10) typenumber = 23;
            else { sr.Close(); return; }
            while (i <= typenumber)
            {
                line = sr.ReadLine();
                i++;
            }
            string scene3d = line;
            string sp3d = sr.ReadLine();
            // The two lines are stored raw on the body's 3-D format.
            Aspose.Cells.Drawing.ThreeDFormat f = textBody.TextAlignment.ThreeDFormat;
            f.m_Scene3DXml = scene3d;
            f.m_Sp3DXml = sp3d;
            // The reader is closed on every exit path of this method.
            sr.Close();
        }
    }
}
