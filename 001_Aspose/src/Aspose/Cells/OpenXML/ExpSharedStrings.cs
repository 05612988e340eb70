/*
 * Writes the workbook's shared string table as an sst part: one si item per unique string, holding
 * plain text, rich-text runs and optional phonetic data. Write walks the pool by index in the
 * order the cells refer to it, and the static helpers WriteT, WriteRefString, WriteRichText and
 * WritePhonetic build each item. Phonetic font ids are translated through the style exporter's
 * font index map, so ExpStyles must have filled that map before this part is written.
 */
using Aspose.Cells.Xml;
using System.Collections;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Entry writer for the shared string part; it needs the style exporter only to remap phonetic
    /// font ids.
    /// </summary>
    internal class ExpSharedStrings : EntryWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private Workbook _workbook;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private DataExpWhole _dataExpWhole;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
        private ExpStyles _expStyles;
        internal ExpSharedStrings(DataExpWhole dataExpWhole, ExpStyles expStyles)
        {
            _workbook = dataExpWhole.Workbook;
            _dataExpWhole = dataExpWhole;
            this._expStyles = expStyles;
        }
        internal override int WritePriority
        {
            get
            {
                return 52;
            }
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument(true);
            writer.WriteStartElement("sst");
            writer.WriteAttributeString("xmlns", _dataExpWhole.SchemasHelper.SpreadsheetmlMain);
            IStringPool sharedStrings = _workbook.Worksheets.StringTable;
            // count is the total number of string uses and uniqueCount is the number of si items
            // written below, so the two can differ when cells repeat a string.
            writer.WriteAttributeString("count", Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(sharedStrings.TotalStringNumber));
            int uniqueCount = sharedStrings.UniqueCount;
            writer.WriteAttributeString("uniqueCount", OpenXMLUtil.CvtToString(uniqueCount));
            AbstractInterruptMonitor monitor = _workbook.m_InterruptMonitor;
            // The interrupt monitor is polled once before the loop and once per string; when it
            // reports an interrupt, the method returns without writing the closing elements or
            // flushing.
            if (monitor.CheckInterrupt()) return;
            for (int i = 0; i < uniqueCount; i++)
            {
                if (monitor.CheckInterrupt(100)) return;
                RefString str = sharedStrings.GetBySST(i);
                writer.WriteStartElement("si");
                // A missing pool entry still gets an si holding an empty t element, so the item
                // positions stay aligned with the indexes that cells refer to.
                if (str == null)
                {
                    ExpSharedStrings.WriteT(writer, null);
                }
                else
                {
                    if (str.IsRichText)
                    {
                        WriteRichText(writer, (RichText)str, _workbook);
                    }
                    else
                    {
                        ExpSharedStrings.WriteRefString(writer, str, this._dataExpWhole._saveOptions.CheckExcelRestriction);
                    }
                    // Phonetic runs and settings follow the text inside the same si item, and are
                    // written only when at least one run exists.
                    if (str.IsPhoneticText)
                    {
                        PhoneticSettings s = ((PhoneticString)str).PhoneticSettings;
                        if (s != null && s.PhoneticRuns.Count > 0)
                        {
                            WritePhonetic(writer, s, this._expStyles);
                        }
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        /// <summary>
        /// Writes one rPh element per phonetic run, then a single phoneticPr element carrying the
        /// font id, alignment and conversion type.
        /// </summary>
        internal static void WritePhonetic(XmlTextWriter writer, PhoneticSettings settings, ExpStyles _expStyles)
        {
            for (int i = 0; i < settings.PhoneticRuns.Count; i++)
            {
                PhoneticRun run = settings.PhoneticRuns[i];
                writer.WriteStartElement("rPh");
                writer.WriteAttributeString("sb", null, OpenXMLUtil.CvtToString(run.StartIndex));
                // eb is the inclusive end position. Example: StartIndex 2 and Length 3 give sb="2"
                // and eb="4".
                writer.WriteAttributeString("eb", null, OpenXMLUtil.CvtToString(run.StartIndex + run.Length - 1));
                WriteT(writer, run.Value);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("phoneticPr");
            int fontId = settings.FontId;
            // A font id that is not in the exported font map falls back to the last mapped index;
            // for example, with 5 entries in the map, an unknown id becomes 4.
            if (_expStyles._fontsInfo.FontIdxMap.ContainsKey(fontId))
            {
                fontId = (int)_expStyles._fontsInfo.FontIdxMap[fontId];
            }
            else
            {
                fontId = _expStyles._fontsInfo.FontIdxMap.Count - 1;
            }

            writer.WriteAttributeString("fontId", null, OpenXMLUtil.CvtToString(fontId));
            // Left alignment and full-width Katakana are not written, so readers apply them when
            // the attributes are missing.
            if (settings.Alignment != PhoneticAlignmentType.Left)
            {
                string align = "left";
                switch (settings.Alignment)
                {
                    case Aspose.Cells.PhoneticAlignmentType.Center:
                        align = "center";
                        break;
                    case Aspose.Cells.PhoneticAlignmentType.Distributed:
                        align = "distributed";
                        break;
                    case Aspose.Cells.PhoneticAlignmentType.NoControl:
                        align = "noControl";
                        break;
                }
                writer.WriteAttributeString("alignment", null, align);
            }
            if (settings.PhoneticType != Aspose.Cells.PhoneticType.FullWidthKatakana)
            {
                string align = "fullwidthKatakana";
                switch (settings.PhoneticType)
                {
                    case Aspose.Cells.PhoneticType.HalfWidthKatakana:
                        align = "halfwidthKatakana";
                        break;
                    case Aspose.Cells.PhoneticType.Hiragana:
                        align = "Hiragana";
                        break;
                    case Aspose.Cells.PhoneticType.None:
                        align = "noConversion";
                        break;
                }
                writer.WriteAttributeString("type", null, align);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// With the restriction check on, text longer than 32767 characters is cut to its first
        /// 32767 characters; null and shorter text are passed through unchanged.
        /// </summary>
        internal static void WriteRefString(XmlTextWriter writer, RefString refstr, bool checkRestriction)
        {
            string txt = refstr.Value;
            if (checkRestriction && txt != null && txt.Length > 32767)
            {
                txt = txt.Substring(0, 32767);
            }
            WriteT(writer, txt);
        }
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal static void WriteT(XmlTextWriter writer, string str)
        {
            writer.WriteStartElement("t");
            // Null or empty text produces an empty t element with no content.
            if (str != null && str != "")
            {
                // xml:space="preserve" is added only when OpenXMLUtil.TextNeedSpaceAttr reports
                // that the text needs it, so that its whitespace is kept when the file is read
                // back.
                if (OpenXMLUtil.TextNeedSpaceAttr(str))
                    writer.WriteAttributeString("xml:space", null, "preserve");
                writer.WriteString(str);
            }
            writer.WriteEndElement();
        }


        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal static void WriteRichText(XmlTextWriter writer, RichText rtext, Workbook workbook)
        {
            // Format runs are built on first use and stored on the RichText object itself, so
            // later writes reuse them.
            if (rtext.formatRuns == null)
            {
                rtext.formatRuns = rtext.BuildRuns(workbook.Worksheets);
            }
            // Rich text without any format run is written as a single plain t element.
            if (rtext.FormatRuns.Length == 0)
            {
                WriteT(writer, rtext.Value);
                return;
            }
            ArrayList list = DataFormatRun.GetDataFormatRunsList(rtext, null, workbook);
            for (int i = 0; i < list.Count; i++)
            {
                DataFormatRun run = (DataFormatRun)list[i];
                writer.WriteStartElement("r");
                // A run with no font gets no rPr element, only its text.
                if (run.Font != null)
                {
                    writer.WriteStartElement("rPr");
                    ExpStyles.WriteFontSubElms(run.Font, writer, "rFont");
                    writer.WriteEndElement();
                }

                WriteT(writer, run.Text);
                writer.WriteEndElement();
            }
        }
    }
}
