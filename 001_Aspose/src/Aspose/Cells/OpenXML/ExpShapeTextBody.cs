/*
 * Serializes a shape's text into DrawingML XML: a text body element holding body properties, a
 * list style and a sequence of paragraphs with their runs. WriteTxBody and WriteDgmT are the entry
 * points. Both call WriteParagraphs, which walks the shape's text nodes in order. At each
 * paragraph node it closes the previous paragraph and opens a new one, and it writes runs and
 * equations in between. The last paragraph is left open and returned, so the caller closes it with
 * WriteEndP. The writer, node list, prefix and shape-property exporter come from the constructor,
 * while the static helpers (WriteRPr, WriteTypeFace, WritePrst and the equation WriteR) take
 * everything as arguments.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Drawing.Texts.ChartText;
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing.Charts;
using Aspose.Cells.Charts;
using Aspose.Cells.Format;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Holds the per-shape state needed to write one text body; create one instance per shape and
    /// call a single entry point on it.
    /// </summary>
    internal class ExpShapeTextBody
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private Aspose.Cells.Xml.XmlTextWriter writer;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private WorksheetCollection Sheets;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private Aspose.Cells.Drawing.Texts.FontSettingCollection charsList;

        private bool isInChart = false;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private ExpDrawingSpPr expSpPr = null;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private DataExpDrawingShape _shapeData = null;
        /// <summary>
        /// Namespace prefix used for the bodyPr, pPr, r, br, fld and t elements; the a:p element
        /// always uses the fixed "a" prefix.
        /// </summary>
        private string prefix;
        private Shape shape = null;
        /// <summary>
        /// Takes the shape, chart flag, sheets and text nodes from shapeData.Shape; Sheets is kept
        /// only to reach the Workbook when colors and run properties are written.
        /// </summary>
        internal ExpShapeTextBody(Aspose.Cells.Xml.XmlTextWriter writer, DataExpDrawingShape shapeData, string prefix, ExpDrawingSpPr expSpPr)
        {
            this._shapeData = shapeData;
            this.shape = shapeData.Shape;
            this.isInChart = shape.IsInChart;
            this.writer = writer;
            Sheets = shape.Sheets;
            this.charsList = shape.m_txo;
            this.prefix = prefix;
            this.expSpPr = expSpPr;
        }

        internal void WriteTxBody(string nodeName)
        {
            // When the shape has a ModelId, the caller's nodeName is used; otherwise a shape
            // inside a chart gets cdr:txBody and any other shape gets xdr:txBody.
            if (shape.ModelId != null)
            {
                writer.WriteStartElement(nodeName);
            }
            else
            {
                writer.WriteStartElement(isInChart ? "cdr:txBody" : "xdr:txBody");
            }


            // The order bodyPr, lstStyle, then paragraphs follows the DrawingML text body
            // sequence, so reordering these calls would produce a body that readers reject.
            WriteBodyPr(charsList.TextAlignment);

            WriteLstStyle(charsList.m_LevelTextStyles);

            // The returned paragraph is still open, and WriteEndP adds its end-run properties and
            // closes it before the text body itself is closed.
            TextParagraph paragraph = WriteParagraphs();
            WriteEndP(paragraph);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a diagram text element with a fixed empty bodyPr and lstStyle, ignoring the
        /// shape's stored alignment and list styles, then the same paragraph content as
        /// WriteTxBody.
        /// </summary>
        internal void WriteDgmT()
        {
            writer.WriteStartElement("dgm:t");
            writer.WriteRaw("<a:bodyPr/><a:lstStyle/>");
            TextParagraph paragraph = WriteParagraphs();
            WriteEndP(paragraph);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the last paragraph node seen. Example: for the nodes [P0, R1, R2, P3, R4], this
        /// writes a:p(P0) R1 R2 /a:p, then a:p(P3) R4, and returns P3 with its element still open.
        /// </summary>
        private TextParagraph WriteParagraphs()
        {
            TextParagraph lastP = null;
            // The index i is passed on because WriteStartP and WriteR both inspect charsList[i +
            // 1] to decide what to write.
            for (int i = 0; i < charsList.Count; i++)
            {
                FontSetting item = charsList[i];
                switch (item.Type)
                {
                    case TextNodeType.TextParagraph:
                        if (lastP != null)
                        {
                            this.WriteEndP(lastP);
                        }
                        lastP = (TextParagraph)item;
                        // Opening a paragraph also writes its pPr at once, because the properties
                        // must precede the paragraph's runs in the XML.
                        this.WriteStartP(lastP, i);
                        break;

                    case TextNodeType.Equation:
                        ExpEquations.Write(writer, (Drawing.Equations.EquationNodeParagraph)item);
                        break;
                    // Node types other than paragraph, equation and run are skipped without
                    // output.
                    case TextNodeType.TextRun:
                        this.WriteR(writer, item, i);
                        break;
                    default:
                        break;
                }
            }
            return lastP;
        }

        /// <summary>
        /// Builds the bodyPr element from the shape's text alignment settings, or replays stored
        /// raw XML when that is present.
        /// </summary>
        private void WriteBodyPr(ShapeTextAlignment textAlignment)
        {
            // Raw XML kept from the source replaces all generated output, so none of the
            // individual settings below are consulted in that case.
            if (textAlignment.m_Xml != null)
            {
                writer.WriteRaw(textAlignment.m_Xml);
                return;
            }
            // Each attribute below is written only when its IsSet bit is on, so unset values fall
            // back to the reader's defaults instead of being written explicitly.
            writer.WriteStartElement(this.prefix, "bodyPr", false);
            if (textAlignment.IsSet(4096))
            {
                writer.WriteAttributeString("fromWordArt", textAlignment.FromWordArt ? "1" : "0");
            }
            // The four insets share one bit, so setting any one of them writes all four, each
            // converted with CvtToString.
            if (textAlignment.IsSet(1024))
            {
                writer.WriteAttributeString("lIns", OpenXMLUtil.CvtToString(textAlignment.LeftMargin));
                writer.WriteAttributeString("tIns", OpenXMLUtil.CvtToString(textAlignment.TopMargin));
                writer.WriteAttributeString("rIns", OpenXMLUtil.CvtToString(textAlignment.RightMargin));
                writer.WriteAttributeString("bIns", OpenXMLUtil.CvtToString(textAlignment.BottomMargin));
            }
            if (textAlignment.IsSet(64))
            {
                writer.WriteAttributeString("vertOverflow", OpenXMLUtil.TextOverflowTypeToString(textAlignment.TextVerticalOverflow));
            }
            if (textAlignment.IsSet(32))
            {
                writer.WriteAttributeString("horzOverflow", OpenXMLUtil.TextOverflowTypeToString(textAlignment.TextHorizontalOverflow));
            }

            if (textAlignment.IsSet(16))
            {
                writer.WriteAttributeString("vert", OpenXMLUtil.TextVerticalTypeToString(textAlignment.TextVerticalType));
            }
            if (textAlignment.IsSet(1))
            {
                writer.WriteAttributeString("wrap", textAlignment.IsTextWrapped ? "square" : "none");
            }
            if (textAlignment.IsSet(8192))
            {
                writer.WriteAttributeString("numCol", OpenXMLUtil.CvtToString(textAlignment._numCol));
            }
            if (textAlignment.IsSet(32768))
            {
                writer.WriteAttributeString("spcCol", OpenXMLUtil.CvtToString(textAlignment._spaceCol));
            }
            if (textAlignment.IsSet(16384))
            {
                writer.WriteAttributeString("rtlCol", textAlignment.ColumnsRightToLeft ? "1" : "0");
            }
            if (textAlignment.IsSet(8))
            {
                writer.WriteAttributeString("anchor", OpenXMLUtil.AlignToChartTextAnchorString(textAlignment.TextVerticalAlignment));
            }
            if (textAlignment.IsSet(4))
            {
                writer.WriteAttributeString("anchorCtr", textAlignment.TextHorizontalAlignment == TextAlignmentType.Center ? "1" : "0");
            }
            // Unlike the bit-gated attributes, upright is written only when true, and rot only
            // when the rotation is nonzero.
            if (textAlignment.IsUpRight)
            {
                writer.WriteAttributeString("upright", "1");
            }
            if (textAlignment.m_textRotation != 0)
            {
                writer.WriteAttributeString("rot", OpenXMLUtil.CvtToString(textAlignment.m_textRotation));
            }
            // All attributes must be written before this first child element, because once a child
            // starts, the start tag of bodyPr is closed and no more attributes can be added.
            if (textAlignment.m_TextWarp != null)
            {
                ExpShapeTextBody.WritePrst(writer, "a:prstTxWarp", textAlignment.m_TextWarp);
            }
            // With this bit set, InnerAutoSize chooses between a:spAutoFit (true) and a:noAutofit
            // (false).
            if (textAlignment.IsSet(128))
            {
                writer.WriteStartElement(textAlignment.InnerAutoSize ? "a:spAutoFit" : "a:noAutofit");
                writer.WriteEndElement();
            }
            if (textAlignment.IsSet(256))
            {
                writer.WriteStartElement("a:normAutofit");
                writer.WriteAttributeString("fontScale", OpenXMLUtil.CvtToString(textAlignment.ShrinkFontScale));
                writer.WriteAttributeString("lnSpcReduction", OpenXMLUtil.CvtToString(textAlignment.ShrinkLineSpaceReduction));
                writer.WriteEndElement();
            }

            // Child order after the warp and autofit elements is scene3d, then sp3d, then flatTx,
            // matching the bodyPr child sequence.
            ExpShapeFormat.WriteScene3D(writer, textAlignment.m_ThreeDFormat);
            ExpShapeFormat.WriteSp3D(writer, textAlignment.m_ThreeDFormat);

            if (textAlignment.IsSet(2048))
            {
                writer.WriteStartElement("a:flatTx");
                writer.WriteAttributeString("z", OpenXMLUtil.CvtToString(textAlignment.FlatTxZ));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only stored raw list-style XML is replayed; when there is none, no lstStyle element is
        /// written at all.
        /// </summary>
        private void WriteLstStyle(LevelTextStyleCollection styles)
        {
            if (styles == null || styles.m_Xml == null)
            {
                return;
            }
            writer.WriteRaw(styles.m_Xml);
        }
        /// <summary>
        /// Stored raw XML wins; a TextBox preset writes nothing. Otherwise an a:prstTxWarp element
        /// is written with the preset name and an a:avLst of adjust guides when any exist.
        /// </summary>
        internal static void WritePrst(Aspose.Cells.Xml.XmlTextWriter writer, string node, PresetGeometry geometry)
        {
            if (geometry.m_Xml != null)
            {
                writer.WriteRaw(geometry.m_Xml);
                return;
            }
            if (geometry.m_type == AutoShapeType.TextBox)
            {
                return;
            }

            writer.WriteStartElement("a:prstTxWarp");
            writer.WriteAttributeString("prst", OpenXMLUtil.AutoShapeTypeToString(geometry.m_type));
            // The adjust list is emitted only when the geometry returns a non-empty guide
            // collection, so a preset without adjustments has no avLst child.
            ShapeGuideCollection ads = null;
            if (geometry != null)
            {
                ads = geometry.GetInternalShapeAdjustValues();
            }
            if (geometry != null && ads != null && ads.Count > 0)
            {
                writer.WriteStartElement("a:avLst");
                foreach (ShapeGuide pad in ads)
                {
                    ExpShapeTextBody.WritePrstGeomAvLstGd(writer, pad);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// A guide lacking either a name or a formula is dropped entirely rather than written with
        /// a missing attribute.
        /// </summary>
        private static void WritePrstGeomAvLstGd(Aspose.Cells.Xml.XmlTextWriter writer, ShapeGuide ad)
        {
            if (ad.Name == null)
                return;
            if (ad.Formula == null)
                return;
            writer.WriteStartElement("a:gd");
            writer.WriteAttributeString("name", ad.Name);
            writer.WriteAttributeString("fmla", ad.Formula);
            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes pPr for a paragraph: alignment, indents and flags as attributes, then spacing,
        /// bullet, tab stops and default run properties as children in schema order.
        /// </summary>
        private void WritePPr(TextParagraph p, int index)
        {
            // A default run font is written only when the paragraph has one. If the next node is a
            // run, it is written only when that run's font object differs. Example: paragraph font
            // F followed by a run using the same F gives no defRPr, because the run already
            // carries F.
            bool writeDefRpr = p.HasDefFont && p.m_Font != null;
            if (writeDefRpr && index + 1 < charsList.Count && charsList[index + 1].Type == TextNodeType.TextRun)
            {
                writeDefRpr = (charsList[index + 1].m_Font != p.m_Font);
            }

            // When nothing would be written, the pPr element is omitted entirely, so a plain
            // paragraph comes out as just a:p with its runs.
            if (p._FlagOptions == 0 && p.m_bullet == null && (p.m_Font == null || p.m_Font == p._EndFont) && !writeDefRpr && p.ExtLst == null &&
                (p._Stops == null || p._Stops.Count == 0))
            {
                return;
            }
            // As with bodyPr, every bit-gated attribute is written before the first child element
            // starts.
            writer.WriteStartElement(prefix, "pPr", false);
            if (p.IsSet(4096))
            {
                writer.WriteAttributeString("algn", OpenXMLUtil.AlignToChartTextAlignTypeString(p.AlignmentType));
            }
            if (p.IsSet(2048))
            {
                writer.WriteAttributeString("defTabSz", OpenXMLUtil.CvtToString(p.DefaultTabSizeEmu));
            }
            if (p.IsSet(1024))
            {
                writer.WriteAttributeString("fontAlgn", OpenXMLUtil.TextFontAlignTypeToString(p.FontAlignType));
            }
            if (p.IsSet(8192))
            {
                writer.WriteAttributeString("indent", OpenXMLUtil.CvtToString(p.FirstLineIndentEmu));
            }
            if (p.IsSet(512))
            {
                writer.WriteAttributeString("lvl", OpenXMLUtil.CvtToString(p.Level));
            }
            if (p.IsSet(256))
            {
                writer.WriteAttributeString("marL", OpenXMLUtil.CvtToString(p.LeftMarginEmu));
            }
            if (p.IsSet(128))
            {
                writer.WriteAttributeString("marR", OpenXMLUtil.CvtToString(p.RightMarginEmu));
            }
            if (p.IsSet(64))
            {
                writer.WriteAttributeString("hangingPunct", p.IsHangingPunctuation ? "1" : "0");
            }
            if (p.IsSet(32))
            {
                writer.WriteAttributeString("eaLnBrk", p.IsEastAsianLineBreak ? "1" : "0");
            }
            if (p.IsSet(16))
            {
                writer.WriteAttributeString("latinLnBrk", p.IsLatinLineBreak ? "1" : "0");
            }
            if (p.IsSet(8))
            {
                writer.WriteAttributeString("rtl", p.IsRightToLeft ? "1" : "0");
            }
            // The spacing children come in the order lnSpc, spcBef, spcAft; each wraps one spcPts
            // or spcPct value built by WriteSpace.
            if (p.IsSet(1))
            {
                writer.WriteStartElement("a:lnSpc");
                this.WriteSpace(p.LineSpaceSizeType, p._LineSpaceEmu);
                writer.WriteEndElement();
            }
            if (p.IsSet(4))
            {
                writer.WriteStartElement("a:spcBef");
                this.WriteSpace(p.SpaceBeforeSizeType, p._SpaceBeforeEmu);
                writer.WriteEndElement();
            }
            if (p.IsSet(2))
            {
                writer.WriteStartElement("a:spcAft");
                this.WriteSpace(p.SpaceAfterSizeType, p._SpaceAfterEmu);
                writer.WriteEndElement();
            }

            // Bullet children are written in the order color, size, font and kind; each group
            // picks at most one element.
            Bullet btype = p.m_bullet;
            if (btype != null)
            {
                // A text-following color takes precedence over an explicit bullet color, so only
                // one of a:buClrTx or a:buClr is written.
                if (btype.IsColorFollowedText)
                {
                    writer.WriteElementString("a:buClrTx", null);
                }
                else if (btype.m_internalColor != null)
                {
                    writer.WriteStartElement("a:buClr");
                    ExpShapeFormat.WriteColor(writer, btype.m_internalColor, -1, Sheets.Workbook);
                    writer.WriteEndElement();
                }
                // Percentage and point sizes both write the raw _Size as val; any other size type
                // writes no size element.
                switch (btype._SizeType)
                {
                    case BulletSizeType.FollowText:
                        writer.WriteElementString("a:buSzTx", null);
                        break;
                    case BulletSizeType.Percentage:
                        writer.WriteStartElement("a:buSzPct");
                        writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(btype._Size));
                        writer.WriteEndElement();
                        break;
                    case BulletSizeType.Points:
                        writer.WriteStartElement("a:buSzPts");
                        writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(btype._Size));
                        writer.WriteEndElement();
                        break;
                }
                // A text-following font wins over the stored bullet typeface; the typeface is
                // written through WriteTypeFace as a:buFont.
                if (btype.IsFontFollowedText)
                {
                    writer.WriteElementString("a:buFontTx", null);
                }
                else if (btype._TypefaceNode != null)
                {
                    WriteTypeFace(writer, btype._TypefaceNode);
                }
                switch (btype.Type)
                {
                    case BulletType.None:
                        writer.WriteElementString("a:buNone", null);
                        break;
                    // Concatenating the character with an empty string turns it into the
                    // one-character string that the char attribute requires.
                    case BulletType.Character:
                        writer.WriteStartElement("a:buChar");
                        writer.WriteAttributeString("char", ""
                            + ((Aspose.Cells.Drawing.Texts.CharacterBulletValue)btype.BulletValue)._Character);
                        writer.WriteEndElement();
                        break;
                    case BulletType.AutoNumbered:
                        writer.WriteStartElement("a:buAutoNum");
                        AutoNumberedBulletValue anum = (AutoNumberedBulletValue)btype._Value;
                        // startAt is omitted when it is 1, since that is the numbering a reader
                        // assumes without it.
                        if (anum.StartAt != 1)
                        {
                            writer.WriteAttributeString("startAt", OpenXMLUtil.CvtToString(anum.StartAt));
                        }
                        // The type attribute is left out when the scheme has no string mapping.
                        string schemeType = OpenXMLUtil.TextAutonumberSchemeToString(anum.AutonumberScheme);
                        if (schemeType != null)
                        {
                            writer.WriteAttributeString("type", schemeType);
                        }
                        writer.WriteEndElement();
                        break;
                    case BulletType.Picture:
                        writer.WriteStartElement("a:buBlip");
                        PictureBulletValue pb = (PictureBulletValue)btype._Value;

                        writer.WriteStartElement("a:blip");
                        writer.WriteAttributeString("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                        // Image relationship ids are looked up with a 1-based key. Example:
                        // RefImageIndex 0 looks up key 1, while RefImageIndex -1 gives 0, which
                        // skips the lookup and writes a:blip without r:embed.
                        int imgIdx = pb.RefImageIndex + 1;
                        string rId = null;
                        if (imgIdx > 0)
                        {
                            rId = (string)_shapeData._drawingInfo.BlipIdRelMap[imgIdx];
                        }
                        if (rId != null)
                        {
                            writer.WriteAttributeString("r:embed", rId);
                        }
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        break;
                }
            }
            // Tab stops come after the bullet elements and before defRPr, as the pPr child
            // sequence requires.
            if (p._Stops != null)
            {
                this.WriteTabLst(p._Stops);
            }
            // defRPr is also suppressed when the default font is the same object as the
            // end-of-paragraph font, because endParaRPr already carries it.
            if (writeDefRpr && p._EndFont != p.m_Font && p.m_Font != null)
            {
                ExpShapeTextBody.WriteRPr(writer, "a:defRPr", p.m_Font, expSpPr, this.Sheets.Workbook);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each tab stop as an a:tab element with its alignment and its EMU position, in
        /// collection order.
        /// </summary>
        private void WriteTabLst(Aspose.Cells.Drawing.Texts.TextTabStopCollection stops)
        {
            writer.WriteStartElement("a:tabLst");
            foreach (Aspose.Cells.Drawing.Texts.TextTabStop ts in stops)
            {
                writer.WriteStartElement("a:tab");
                writer.WriteAttributeString("algn", OpenXMLUtil.TextTabAlignmentTypeToString(ts._TabAlignment));
                writer.WriteAttributeString("pos", OpenXMLUtil.CvtToString(ts._TabPositionEmu));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Leaves the a:p element open for the runs that follow; WriteEndP closes it.
        /// </summary>
        private void WriteStartP(TextParagraph p, int index)
        {
            writer.WriteStartElement("a", "p", null);
            this.WritePPr(p, index);
        }

        /// <summary>
        /// A Points type writes spcPts, and every other type writes spcPct. The stored integer goes
        /// into val unchanged in both cases.
        /// </summary>
        private void WriteSpace(LineSpaceSizeType type, int size)
        {
            if (type == LineSpaceSizeType.Points)
            {
                writer.WriteStartElement("a:spcPts");
            }
            else
            {
                writer.WriteStartElement("a:spcPct");
            }
            writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(size));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes endParaRPr only when the paragraph has an end font, then closes the a:p element
        /// opened by WriteStartP.
        /// </summary>
        private void WriteEndP(TextParagraph p)
        {
            if (p._EndFont != null)
            {
                ExpShapeTextBody.WriteRPr(writer, "a:endParaRPr", p._EndFont, expSpPr, this.Sheets.Workbook);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one run. Example: StartIndex 5 and Length 4, followed by a paragraph node, writes
        /// the 3 characters Text[5..7] inside the chosen element after its rPr.
        /// </summary>
        internal void WriteR(Aspose.Cells.Xml.XmlTextWriter writer, FontSetting textRun, int index)
        {
            int length = textRun.Length;
            int start = textRun.StartIndex;
            //Trim 1 for Readline char at last
            if (index + 1 < charsList.Count && charsList[index + 1].Type == TextNodeType.TextParagraph)
            {
                length--;
            }
            // A shape with a linked cell has its runs written as a TxLink field with a fresh GUID
            // id; buttons, check boxes and radio buttons keep ordinary runs even with a linked
            // cell.
            string fldtype = null;
            object parentMember = charsList.Parent;
            if (parentMember is Shape && ((Shape)parentMember).m_linkedCell != null)
            {
                switch (((Shape)parentMember).MsoDrawingType)
                {
                    case MsoDrawingType.Button:
                    case MsoDrawingType.CheckBox:
                    case MsoDrawingType.RadioButton:
                        break;
                    default:
                        fldtype = "TxLink";
                        break;
                }
            }
            if (fldtype != null)
            {
                writer.WriteStartElement(prefix, "fld", false);
                writer.WriteAttributeString("id", ExpChartEx.GetGuid());
                writer.WriteAttributeString("type", fldtype);
            }
            else
            {
                // Line-break nodes become a br element and all other runs become r; both receive
                // rPr and t children below.
                if (textRun is Drawing.Texts.TextLineBreak)
                {
                    writer.WriteStartElement(prefix, "br", false);
                }
                else
                {
                    writer.WriteStartElement(prefix, "r", false);
                }
            }


            // rPr must come before t inside the run element.
            ExpShapeTextBody.WriteRPr(writer, "a:rPr", textRun.m_Font, expSpPr, this.Sheets.Workbook);
            this.WriteT(writer, prefix, this.charsList.Text.Substring(start, length));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an equation run as m:r holding a:rPr and m:t; no shape-property exporter or
        /// workbook is passed on to WriteRPr.
        /// </summary>
        internal static void WriteR(Aspose.Cells.Xml.XmlTextWriter writer,
            Drawing.Equations.TextRunEquationNode textRun)
        {


            writer.WriteStartElement("m:r");
            ExpShapeTextBody.WriteRPr(writer, "a:rPr", textRun.TextFont, null, null);
            ExpShapeTextBody.WriteT(writer, "m", textRun.Text);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes run properties for a font. A null font writes nothing. A font that is not a shape
        /// font is delegated to the chart font writer. A shape font is written attribute by
        /// attribute, followed by its fill or effect children and its typefaces.
        /// </summary>
        internal static void WriteRPr(Aspose.Cells.Xml.XmlTextWriter writer, string nodeName, Font font, ExpDrawingSpPr expSpPr, Workbook workbook)
        {
            if (font == null)
            {
                return;
            }

            if (!font.IsShapeFont)
            {
                ExpChart.WriteFontPr(writer, font, nodeName, workbook, null);
                return;
            }

            TextOptions info = (TextOptions)font;
            string lang;
            writer.WriteStartElement(nodeName);
            // Language codes are mapped to culture names, and each of altLang and lang is omitted
            // when the mapping yields null or an empty string.
            lang = LangCode.GetCultureName((short)info.InnerAlternativeLanguage);
            if (!string.IsNullOrEmpty(lang))
            {
                writer.WriteAttributeString("altLang", lang);
            }
            lang = LangCode.GetCultureName((short)info.InnerLanguage);
            if (!string.IsNullOrEmpty(lang))
            {
                writer.WriteAttributeString("lang", lang);
            }
            if (info.IsModified(StyleModifyFlag.FontSize))
            {
                // The value is FontHeight multiplied by 5; for example, a FontHeight of 220 writes
                // sz="1100".
                writer.WriteAttributeString("sz", OpenXMLUtil.CvtToString(info.FontHeight * 5));
            }
            if (info.IsModified(StyleModifyFlag.FontUnderline))
            {
                writer.WriteAttributeString("u", OpenXMLUtil.FontUnderlineTypeToTextUnderLineTypeStringChart(info.Underline));
            }
            if (info.IsModified(StyleModifyFlag.FontWeight))
            {
                writer.WriteAttributeString("b", Drawing.Equations.EquationsUtil.CvbToString(info.IsBold));
            }
            if (info.IsModified(StyleModifyFlag.FontItalic))
            {
                writer.WriteAttributeString("i", Drawing.Equations.EquationsUtil.CvbToString(info.IsItalic));
            }
            // Only Single and Double strike types produce an attribute; any other type writes
            // nothing even when the strike flag is modified.
            if (info.IsModified(StyleModifyFlag.FontStrike))
            {
                if (info.StrikeType == TextStrikeType.Single)
                {
                    writer.WriteAttributeString("strike", "sngStrike");
                }
                else if (info.StrikeType == TextStrikeType.Double)
                {
                    writer.WriteAttributeString("strike", "dblStrike");
                }
            }
            // Caps types other than Small and All are written as "none".
            if (info.IsModified(StyleModifyFlag.FontCap))
            {
                if (info.CapsType == TextCapsType.Small)
                {
                    writer.WriteAttributeString("cap", "small");
                }
                else if (info.CapsType == TextCapsType.All)
                {
                    writer.WriteAttributeString("cap", "all");
                }
                else
                {
                    writer.WriteAttributeString("cap", "none");
                }
            }
            if (info.IsModified(StyleModifyFlag.FontKerning))
            {
                writer.WriteAttributeString("kern", OpenXMLUtil.CvtToString(info.KerningPercentage));
            }
            if (info.IsModified(StyleModifyFlag.FontSpacing))
            {
                writer.WriteAttributeString("spc", OpenXMLUtil.CvtToString(info.SpacingPercentage));
            }
            if (info.IsModified(StyleModifyFlag.FontScript))
            {
                writer.WriteAttributeString("baseline", OpenXMLUtil.CvtToString(info.BaseLine));
            }
            if (info.IsModified(StyleModifyFlag.FontEqualize))
            {
                writer.WriteAttributeString("normalizeH", Drawing.Equations.EquationsUtil.CvbToString(info.IsNormalizeHeights));
            }
            if (info.IsModified(StyleModifyFlag.FontVerticalText))
            {
                writer.WriteAttributeString("kumimoji", Drawing.Equations.EquationsUtil.CvbToString(info.IsVerticalText));
            }
            if (info.IsModified(StyleModifyFlag.FontDirty))
            {
                writer.WriteAttributeString("dirty", Drawing.Equations.EquationsUtil.CvbToString(info.IsDirty));
            }
            if (info.IsModified(StyleModifyFlag.FontSpellingError))
            {
                writer.WriteAttributeString("err", Drawing.Equations.EquationsUtil.CvbToString(info.IsSpellingError));
            }
            // Child elements (the format from ExpShapeFormat, then the typefaces) follow all
            // attributes, because the start tag closes once the first child is written.
            if (info.m_Format != null)
            {
                ExpShapeFormat shapeFormat = new ExpShapeFormat(writer, info.m_Format, expSpPr);
                shapeFormat.WriteTextOptions();
            }
            for (int i = 0; i < info.Typefaces.Count; i++)
            {
                WriteTypeFace(writer, info.Typefaces[i]);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Used with the instance prefix for shape runs and with "m" for equation runs.
        /// </summary>
        private static void WriteT(Aspose.Cells.Xml.XmlTextWriter writer, string prefix, string s)
        {
            writer.WriteStartElement(prefix, "t", false);
            writer.WriteString(s);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps the typeface kind to its element name (a:latin, a:cs, a:ea, a:sym or a:buFont) and
        /// writes whichever of name, panose, pitchFamily and charset apply.
        /// </summary>
        internal static void WriteTypeFace(Aspose.Cells.Xml.XmlTextWriter writer, TextTypeface typeface)
        {
            switch (typeface.Type)
            {
                case TextTypefaceType.Latin:
                    writer.WriteStartElement("a:latin");
                    break;
                case TextTypefaceType.ComplexScript:
                    writer.WriteStartElement("a:cs");
                    break;
                case TextTypefaceType.EastAsian:
                    writer.WriteStartElement("a:ea");
                    break;
                case TextTypefaceType.Symbol:
                    writer.WriteStartElement("a:sym");
                    break;
                case TextTypefaceType.Bullet:
                    writer.WriteStartElement("a:buFont");
                    break;
                // An unrecognized typeface kind is skipped without writing any element.
                default: return;
            }
            if (typeface.Name != null)
            {
                writer.WriteAttributeString("typeface", typeface.Name);
            }
            if (typeface.Panose != null)
            {
                writer.WriteAttributeString("panose", typeface.Panose);
            }
            // pitchFamily is omitted at 0 and charset at 1, the values a reader assumes when these
            // attributes are absent.
            if (typeface.PitchFamily != 0)
            {
                writer.WriteAttributeString("pitchFamily", OpenXMLUtil.
                    CvtToString(typeface.PitchFamily));
            }
            if (typeface.Charset != 1)
            {
                writer.WriteAttributeString("charset", OpenXMLUtil.CvtToString(typeface.Charset));
            }
            writer.WriteEndElement();
        }
    }
}
