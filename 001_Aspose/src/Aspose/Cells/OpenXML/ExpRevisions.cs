/*
 * Serializes a workbook's revision log into a SpreadsheetML "revisions" element. Write opens the
 * root element and passes the log's collection to WriteRevisions. WriteRevisions dispatches each
 * revision by its Type to a writer that emits one element with its attributes and children. The
 * move and insert/delete writers call WriteRevisions again for their sub-revisions, so those
 * elements nest. Cell values go through WriteCellData and WriteIs, and formats go through the
 * shared ExpStyles instance. A formula builder is created the first time a formula cell is met and
 * is then reused for the rest of the export.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Revisions;
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// for export of revisions.
    /// </summary>
    class ExpRevisions : EntryWriter
    {
        /// <summary>
        /// Only stores the export context, the style writer and the revision log. FormulaBuilder
        /// stays null until WriteCellData first needs it.
        /// </summary>
        internal ExpRevisions(DataExpWhole dataExpWhole, ExpStyles expStyles, RevisionLog log)
        {
            _dataExpWhole = dataExpWhole;
            this.log = log;
            m_ExpStyles = expStyles;
        }

        /// <summary>
        /// Init formulabuilder.
        /// </summary>
        private void InitFormulaBuilder()
        {
            // The builder uses the workbook's own file format, with ExceptionForInvalid off and
            // Revision on. WriteCellData calls this only while FormulaBuilder is still null, so
            // one builder serves every formula in the log.
            FormulaBuilder = new FormulaBuildRelInfo(_dataExpWhole.Workbook, CellsProcessType.None, false, _dataExpWhole.Workbook.FileFormat);
            FormulaBuilder.ExceptionForInvalid = false;
            FormulaBuilder.Revision = true;
        }

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataExpWhole _dataExpWhole; //data.
        /// <summary>
        /// Shared style writer, used for dxf blocks in WriteFormat and WriteRfmt and for phonetic
        /// settings in WriteIs.
        /// </summary>
        private ExpStyles m_ExpStyles;
        /// <summary>
        /// Source of the top-level revision collection read in Write.
        /// </summary>
        private RevisionLog log;
        /// <summary>
        /// Null until InitFormulaBuilder runs from WriteCellData.
        /// </summary>
        private FormulaBuildRelInfo FormulaBuilder;

        /// <summary>
        /// Fixed priority value reported to the EntryWriter base for this part.
        /// </summary>
        internal override int WritePriority
        {
            get { return 91; }
        }

        internal override void Write(XmlTextWriter writer)
        {
            // When an interrupt is pending, nothing is written, not even the root element.
            if (_dataExpWhole.Workbook.m_InterruptMonitor.CheckInterrupt()) return;
            writer.WriteStartElement("revisions");
            // The default namespace and the r prefix come from the export's schema helper rather
            // than from fixed strings.
            writer.WriteAttributeString("xmlns", _dataExpWhole.SchemasHelper.SpreadsheetmlMain);
            writer.WriteAttributeString("xmlns:r", _dataExpWhole.SchemasHelper.Relationships);

            WriteRevisions(writer, log._Revisions);

            //Ending:
            writer.WriteEndElement();

            // Flushes buffered output once the root element is closed.
            writer.Flush();
        }

        /// <summary>
        /// Emits one element per revision, in collection order. Each case casts to the concrete
        /// class that matches Type, so a revision whose Type disagrees with its class raises
        /// InvalidCastException. Any Type not listed here is skipped and produces no output.
        /// </summary>
        private void WriteRevisions(XmlTextWriter writer, RevisionCollection revisions)
        {
            foreach (Revision revision in revisions)
            {
                switch (revision.Type)
                {
                    case RevisionType.CustomView:
                        WriteRcv(writer, (RevisionCustomView)revision);
                        break;
                    case RevisionType.DefinedName:
                        WriteRdn(writer, (RevisionDefinedName)revision);
                        break;
                    case RevisionType.ChangeCells:
                        WriteRcc(writer, (RevisionCellChange)revision);
                        break;
                    case RevisionType.AutoFormat:
                        WriteRaf(writer, (RevisionAutoFormat)revision);
                        break;
                    case RevisionType.MergeConflict:
                        WriteRcft(writer, (RevisionMergeConflict)revision);
                        break;
                    case RevisionType.Comment:
                        WriteRcmt(writer, (RevisionCellComment)revision);
                        break;
                    case RevisionType.Format:
                        WriteRfmt(writer, (RevisionFormat)revision);
                        break;
                    case RevisionType.InsertSheet:
                        WriteRis(writer, (RevisionInsertSheet)revision);
                        break;
                    case RevisionType.MoveCells:
                        WriteRm(writer, (RevisionCellMove)revision);
                        break;
                    case RevisionType.Undo:
                        WriteUndo(writer, (RevisionUndo)revision);
                        break;
                    case RevisionType.QueryTable:
                        WriteRqt(writer, (RevisionQueryTable)revision);
                        break;
                    case RevisionType.InsertDelete:
                        WriteRrc(writer, (RevisionInsertDelete)revision);
                        break;
                    case RevisionType.RenameSheet:
                        WriteRsnm(writer, (RevisionRenameSheet)revision);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes an rcc element for one cell change. Each boolean flag becomes an attribute only
        /// when it is set, while rId and sId are always present. numFmtId is omitted when it is 0.
        /// </summary>
        private void WriteRcc(XmlTextWriter writer, RevisionCellChange revision)
        {
            writer.WriteStartElement("rcc");

            //attrs.
            if (revision.IsUndoRejected)
                writer.WriteAttributeString("ra", "1");
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            if (revision.IsFromRejection)
                writer.WriteAttributeString("ua", "1");
            writer.WriteAttributeString("sId", OpenXMLUtil.CvtToString(revision.TabId));
            if (revision._IsOldFormatted)
                writer.WriteAttributeString("odxf", "1");
            if (revision._IsNewFormatted)
                writer.WriteAttributeString("dxf", "1");
            if (revision.IsDxfFormat)
                writer.WriteAttributeString("xfDxf", "1");
            if (revision.IsStyleFormat)
                writer.WriteAttributeString("s", "1");
            if (revision.NumFmtId != 0)
                writer.WriteAttributeString("numFmtId", OpenXMLUtil.CvtToString(revision.NumFmtId));
            if (revision.ContainsQuotePrefix)
                writer.WriteAttributeString("quotePrefix", "1");
            if (revision.ContainsOldQuotePrefix)
                writer.WriteAttributeString("oldQuotePrefix", "1");
            if (revision.ContainsPhonetic)
                writer.WriteAttributeString("ph", "1");
            if (revision.ContainsOldPhonetic)
                writer.WriteAttributeString("oldPh", "1");
            if (revision.IsEndOfListFormulaUpdate)
                writer.WriteAttributeString("endOfListFormulaUpdate", "1");

            //Children.
            if (revision._OldCellData != null)
            {
                // Old and new values both use the revision's _Row, but each takes its column from
                // its own CellData.
                WriteCellData(writer, revision._Row, revision._OldCellData, "oc");
            }
            // An nc element is always written. Without new data it is an empty nc that carries
            // only the reference built from _Row and _Column; for example, row 0 and column 2 give
            // C1.
            if (revision._NewCellData != null)
            {
                WriteCellData(writer, revision._Row, revision._NewCellData, "nc");
            }
            else
            {
                writer.WriteStartElement("nc");
                writer.WriteAttributeString("r", CellsHelper.CellIndexToName(revision._Row, revision._Column));
                writer.WriteEndElement();
            }
            // Formats follow the values: the old style is written as odxf and the new style as
            // ndxf, both through WriteFormat.
            if (revision._OldStyle != null)
            {
                WriteFormat(writer, revision._OldStyle, "odxf");
            }
            if (revision._NewStyle != null)
            {
                WriteFormat(writer, revision._NewStyle, "ndxf");
            }
            //Ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one cell value element (oc or nc) with the reference r, an optional style s and a
        /// type t. Then comes an optional formula f, followed by either a v value or an inline is
        /// string. The switch only fills t, value and refString, and the elements are written after
        /// it, so a formula cell gets f before its cached v.
        /// </summary>
        private void WriteCellData(XmlTextWriter writer, int rowIndex, CellData celldata, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            writer.WriteAttributeString("r", CellsHelper.CellIndexToName(rowIndex, celldata.Column));
            // The s attribute is left out when XfIndex is -1 or 15.
            if (celldata.XfIndex != -1 && celldata.XfIndex != 15)
                writer.WriteAttributeString("s", OpenXMLUtil.CvtToString(celldata.XfIndex));

            string t = null, value = null;
            RefString refString = null;
            bool isph = false;
            bool isSpaceAttr = false;
            switch (celldata.RawType)
            {
                // For a formula, t and value describe its cached result, chosen by the inner
                // FormulaCell's RawType. A result type not listed here leaves both null, so only
                // the f element follows.
                case RawCellValueType.Formula:
                    FormulaCell cell = (FormulaCell)celldata.Value;
                    switch (cell.RawType)
                    {
                        case RawCellValueType.String:
                            t = "str";
                            value = (string)cell.Value;
                            // A string result that TextNeedSpaceAttr flags gets
                            // xml:space="preserve" on its v element further down.
                            if (!string.IsNullOrEmpty(value) && OpenXMLUtil.TextNeedSpaceAttr(value))
                            {
                                isSpaceAttr = true;
                            }
                            break;
                        case RawCellValueType.Double:
                            t = "n";
                            // Doubles are formatted with the workbook's SignificantDigits setting,
                            // in the same way as the plain Double case below.
                            value = PalFormatter.DoubleToStrG17((double)cell.Value, _dataExpWhole.Workbook.Settings.SignificantDigits);
                            break;
                        case RawCellValueType.RK:
                            t = "n";
                            value = RKHelper.ToString((int)cell.Value);
                            break;
                        case RawCellValueType.Bool:
                            t = "b";
                            value = ((bool)cell.Value) ? "1" : "0";
                            break;
                        case RawCellValueType.Error:
                            t = "e";
                            value = CellData.GetErrorString((byte)cell.Value);
                            break;
                        case RawCellValueType.Meta:
                            // A rich value result is written with type e, using the text returned
                            // by GetMetaString.
                            t = "e";
                            value = CellData.GetMetaString((CellRichValue)cell.Value);
                            break;
                    }
                    break;
                case RawCellValueType.Double:
                    t = "n";
                    value = PalFormatter.DoubleToStrG17((double)celldata.Value, _dataExpWhole.Workbook.Settings.SignificantDigits);
                    break;
                case RawCellValueType.RK:
                    t = "n";
                    value = RKHelper.ToString((int)celldata.Value);
                    break;
                case RawCellValueType.Bool:
                    t = "b";
                    value = ((bool)celldata.Value) ? "1" : "0";
                    break;
                // A plain error cell whose code GetErrorString does not map falls back to #VALUE!.
                // The formula-result error branch above has no such fallback, so there a null
                // string produces no v element.
                case RawCellValueType.Error:
                    t = "e";
                    value = CellData.GetErrorString((byte)celldata.Value);
                    if (value == null)
                    {
                        value = "#VALUE!";
                    }
                    break;
                // Plain strings are written inline: t becomes inlineStr, ph is copied from the
                // cell, and the RefString goes to WriteIs instead of into a v element.
                case RawCellValueType.String:
                    isph = celldata.IsPh;
                    t = "inlineStr";
                    refString = (RefString)celldata.Value;
                    break;
            }

            // t="n" is never written, because a missing t already means a number in SpreadsheetML.
            // A null t, such as for a type not handled above, also writes nothing.
            if (t != null && t != "n")
            {
                writer.WriteAttributeString("t", t);
            }
            if (isph)
                writer.WriteAttributeString("ph", "1");
            if (celldata.RawType == RawCellValueType.Formula)
            {
                if (FormulaBuilder == null)
                {
                    InitFormulaBuilder();
                }
                FormulaCell fCell = (FormulaCell)celldata.Value;
                // A null or empty formula text writes no f element at all.
                string formula = fCell.GetFormula(FormulaBuilder, false);
                if (!string.IsNullOrEmpty(formula))
                {
                    writer.WriteStartElement("f");
                    // Volatile formulas are marked with ca="1".
                    if (fCell.IsVolatile)
                    {
                        writer.WriteAttributeString("ca", "1");
                    }
                    // The formula text is written after passing through TrimEqualMark.
                    string strFormula = OpenXMLUtil.TrimEqualMark(formula);
                    writer.WriteString(strFormula);
                    writer.WriteEndElement();
                }
            }
            if (value != null)
            {
                // An empty value still writes an empty v element, while a null value writes no v
                // element.
                if (value.Length > 0)
                {
                    writer.WriteStartElement("v");
                    if (isSpaceAttr)
                    {
                        writer.WriteAttributeString("xml:space", "preserve");
                    }
                    writer.WriteString(value);
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteElementString("v", null);
                }
            }
            else if (refString != null)
            {
                // Reached only for inline strings, since they leave value null.
                WriteIs(writer, refString, _dataExpWhole.Workbook);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Wraps a string in an is element. Rich text goes through WriteRichText with the workbook,
        /// and plain text goes through WriteRefString using the save options'
        /// CheckExcelRestriction. Phonetic output is appended after the text.
        /// </summary>
        private void WriteIs(XmlTextWriter writer, RefString refstr, Workbook workbook)
        {
            writer.WriteStartElement("is");
            if (refstr == null)
            {
                // impossible in normal case!
                ExpSharedStrings.WriteT(writer, "r");//dummy data.
            }
            else
            {
                if (refstr.IsRichText)
                {
                    ExpSharedStrings.WriteRichText(writer, (RichText)refstr, workbook);
                }
                else
                {
                    ExpSharedStrings.WriteRefString(writer, refstr, _dataExpWhole._saveOptions.CheckExcelRestriction);
                }
                if (refstr.IsPhoneticText)
                {
                    // The cast to PhoneticString relies on IsPhoneticText. Phonetic output is
                    // written only when settings exist and hold at least one run.
                    PhoneticSettings settings = ((PhoneticString)refstr).PhoneticSettings;
                    if (settings != null)
                    {
                        if (settings.PhoneticRuns.Count > 0)
                        {
                            ExpSharedStrings.WritePhonetic(writer, settings, m_ExpStyles);
                        }
                    }
                }

            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Wraps the style's dxf child elements in the given element (odxf or ndxf, as passed by
        /// WriteRcc). ExtLst is raw XML written verbatim without escaping, so it must already be
        /// well-formed.
        /// </summary>
        private void WriteFormat(XmlTextWriter writer, RevisionStyle cellStyle, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            //children.
            m_ExpStyles.WriteOneDxfChildren(writer, cellStyle.Style);
            if (cellStyle.ExtLst != null)
            {
                writer.WriteRaw(cellStyle.ExtLst);
            }

            //ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an rm move element. Unlike rcc, ra and ua are always present as 1 or 0.
        /// sourceSheetId is skipped when SourceTabId is 0. The sub-revisions recorded for the move
        /// nest inside as child elements.
        /// </summary>
        private void WriteRm(XmlTextWriter writer, RevisionCellMove revision)
        {
            writer.WriteStartElement("rm");

            //attrs:
            writer.WriteAttributeString("source", revision.Source);
            if (revision.SourceTabId != 0)
                writer.WriteAttributeString("sourceSheetId", OpenXMLUtil.CvtToString(revision.SourceTabId));
            writer.WriteAttributeString("destination", revision.Destination);
            writer.WriteAttributeString("ra", revision.IsUndoRejected ? "1" : "0");
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            writer.WriteAttributeString("ua", revision.IsFromRejection ? "1" : "0");
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));

            //children.
            if (revision.m_SubRevisions != null)
            {
                // Calls back into the dispatcher, so a move inside a move nests one level deeper.
                WriteRevisions(writer, revision.m_SubRevisions);
            }

            //ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an undo element for a formula reference kept by the revision.
        /// </summary>
        private void WriteUndo(XmlTextWriter writer, RevisionUndo revision)
        {
            writer.WriteStartElement("undo");

            //attrs.
            writer.WriteAttributeString("index", OpenXMLUtil.CvtToString(revision.Index));
            // GetPtgOption's flags are read by position, so the array needs at least seven
            // entries. In order they are: ref3D, array, volatile, the cs flag, and three bits that
            // together select the expression type.
            bool[] options = revision.GetPtgOption();
            bool isRef3D = options[0];
            bool isArray = options[1];
            bool isVolatile = options[2];
            bool isExpressionWithSS = options[3];
            bool ptgBit26 = options[4];
            bool ptgBit27 = options[5];
            bool ptgBit28 = options[6];
            string exp = null;
            // ToExpressionType maps the three bits to one of five exp names. Any other result
            // leaves exp null.
            switch (RevisionUndo.ToExpressionType(ptgBit26, ptgBit27, ptgBit28))
            {
                case RevisionFormulaExpressionType.Area:
                    exp = "area"; break;
                case RevisionFormulaExpressionType.ComputedArea:
                    exp = "computedArea"; break;
                case RevisionFormulaExpressionType.ErrorArea:
                    exp = "areaError"; break;
                case RevisionFormulaExpressionType.ErrorReference:
                    exp = "refError"; break;
                case RevisionFormulaExpressionType.Reference:
                    exp = "ref"; break;
            }
            writer.WriteAttributeString("exp", exp);
            if (isArray)
                writer.WriteAttributeString("array", "1");
            if (isRef3D)
                writer.WriteAttributeString("ref3D", "1");
            if (isExpressionWithSS)
                writer.WriteAttributeString("cs", "1");
            if (revision.IsDefinedNameFormula)
                writer.WriteAttributeString("nf", "1");
            if (isVolatile)
                writer.WriteAttributeString("v", "1");
            // dn is written only when DefinedName is set, and r only when it is not, so each undo
            // carries exactly one of the two.
            if (revision.DefinedName != null)
                writer.WriteAttributeString("dn", revision.DefinedName);

            // dr is always written, taken from the revision's CellArea.
            writer.WriteAttributeString("dr", revision.CellArea.ToRefTo());
            if (revision.DefinedName == null)
            {
                writer.WriteAttributeString("r", revision.CellName);
            }
            {
                // sId is omitted when TabId is -1.
                if (revision.TabId != -1)
                    writer.WriteAttributeString("sId", OpenXMLUtil.CvtToString(revision.TabId));
            }

            //Ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an rrc insert/delete element. As with rm, the sub-revisions recorded for it nest
        /// inside.
        /// </summary>
        private void WriteRrc(XmlTextWriter writer, RevisionInsertDelete revision)
        {
            writer.WriteStartElement("rrc");

            //Attrs:
            if (revision.IsUndoRejected)
            {
                writer.WriteAttributeString("ra", "1");
            }
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            if (revision.IsFromRejection)
            {
                writer.WriteAttributeString("ua", "1");
            }
            writer.WriteAttributeString("sId", OpenXMLUtil.CvtToString(revision.TabId));
            if (revision.IsEndOfList)
            {
                writer.WriteAttributeString("eol", "1");
            }

            // Any action type not listed below keeps the value add.
            string action = "add";
            // Whole-column actions extend the stored area down to row index 1048575, and whole-row
            // actions extend it out to column index 16383, so ref spans the full column or row.
            // This changes the revision's own _CellArea, and the widened area remains after
            // export.
            switch (revision._ActionType)
            {
                case RevisionActionType.Delete:
                    action = "delete"; break;
                case RevisionActionType.DeleteColumn:
                    action = "deleteCol";
                    revision._CellArea.EndRow = 1048575;
                    break;
                case RevisionActionType.InsertColumn:
                    action = "insertCol";
                    revision._CellArea.EndRow = 1048575;
                    break;
                case RevisionActionType.DeleteRow:
                    action = "deleteRow";
                    revision._CellArea.EndColumn = 16383;
                    break;
                case RevisionActionType.InsertRow:
                    action = "insertRow";
                    revision._CellArea.EndColumn = 16383;
                    break;
            }
            // ref is written after that widening.
            writer.WriteAttributeString("ref", revision._CellArea.ToRefTo());
            writer.WriteAttributeString("action", action);
            if (revision.IsEdgeDeleted)
            {
                writer.WriteAttributeString("edge", "1");
            }

            //children.
            if (revision.m_SubRevisions != null)
            {
                WriteRevisions(writer, revision.m_SubRevisions);
            }

            //Ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an rfmt element for a format change over one or more areas.
        /// </summary>
        private void WriteRfmt(XmlTextWriter writer, RevisionFormat revision)
        {
            writer.WriteStartElement("rfmt");

            // Here sheetId is written as TabId + 1, while the other writers in this class pass
            // TabId unchanged. For example, TabId 0 is written as 1.
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId + 1));
            if (revision.IsDxfFormat)
                writer.WriteAttributeString("xfDxf", "1");
            if (revision.IsStyleFormat)
                writer.WriteAttributeString("s", "1");
            // start and length are optional and are left out when they are -1.
            if (revision.StartIndex != -1)
                writer.WriteAttributeString("start", OpenXMLUtil.CvtToString(revision.StartIndex));
            if (revision.Length != -1)
                writer.WriteAttributeString("length", OpenXMLUtil.CvtToString(revision.Length));
            // sqref lists every area in _AreaList, from index 0 up to Count.
            writer.WriteAttributeString("sqref", OpenXMLUtil.GetAreasSqrefStr(revision._AreaList, 0, revision._AreaList.Count));

            //children
            if (revision._Style != null && revision._Style.Style != null)
            {
                // A full dxf is written here through WriteOneDxfs, unlike WriteFormat, which
                // writes only dxf children inside its own wrapper. It is skipped when either
                // _Style or its Style is null.
                this.m_ExpStyles.WriteOneDxfs(writer, revision._Style.Style, null);
            }

            // ExtLst is raw XML and is copied verbatim after the dxf.
            if (revision.ExtLst != null)
            {
                writer.WriteRaw(revision.ExtLst);
            }

            //ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a ris element for a sheet insertion. All attributes are always present, with ra
        /// and ua written as 1 or 0.
        /// </summary>
        private void WriteRis(XmlTextWriter writer, RevisionInsertSheet revision)
        {
            writer.WriteStartElement("ris");

            //attrs:
            writer.WriteAttributeString("ra", revision.IsUndoRejected ? "1" : "0");
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            writer.WriteAttributeString("ua", revision.IsFromRejection ? "1" : "0");
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));
            writer.WriteAttributeString("sheetPosition", OpenXMLUtil.CvtToString(revision._SheetPosition));
            writer.WriteAttributeString("name", revision._Name);

            //Ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes rsnm for a sheet rename. rId, sheetId and both names are always written, while ra
        /// and ua appear only when set.
        /// </summary>
        private void WriteRsnm(XmlTextWriter writer, RevisionRenameSheet revision)
        {
            writer.WriteStartElement("rsnm");

            //Attrs:
            if (revision.IsUndoRejected)
            {
                writer.WriteAttributeString("ra", "1");
            }
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            if (revision.IsFromRejection)
            {
                writer.WriteAttributeString("ua", "1");
            }
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));
            writer.WriteAttributeString("oldName", revision._OldName);
            writer.WriteAttributeString("newName", revision._NewName);

            //Ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// A merge conflict carries only the common revision attributes and has no children.
        /// </summary>
        private void WriteRcft(XmlTextWriter writer, RevisionMergeConflict revision)
        {
            writer.WriteStartElement("rcft");

            if (revision.IsUndoRejected)
                writer.WriteAttributeString("ra", "1");
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            if (revision.IsFromRejection)
                writer.WriteAttributeString("ua", "1");
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));

            //Ending:
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each apply flag becomes an attribute only when true. sheetId and ref are always written.
        /// </summary>
        private void WriteRaf(XmlTextWriter writer, RevisionAutoFormat revision)
        {
            writer.WriteStartElement("raf");

            if (revision.ApplyAlignmentFormats)
                writer.WriteAttributeString("applyAlignmentFormats", "1");
            if (revision.ApplyBorderFormats)
                writer.WriteAttributeString("applyBorderFormats", "1");
            if (revision.ApplyFontFormats)
                writer.WriteAttributeString("applyFontFormats", "1");
            if (revision.ApplyNumberFormats)
                writer.WriteAttributeString("applyNumberFormats", "1");
            if (revision.ApplyPatternFormats)
                writer.WriteAttributeString("applyPatternFormats", "1");
            if (revision.ApplyWidthHeightFormats)
                writer.WriteAttributeString("applyWidthHeightFormats", "1");
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));
            writer.WriteAttributeString("ref", revision._CellArea.ToRefTo());

            writer.WriteEndElement();
        }

        /// <summary>
        /// A query table change writes fieldId, sheetId and ref, all of them unconditionally.
        /// </summary>
        private void WriteRqt(XmlTextWriter writer, RevisionQueryTable revision)
        {
            writer.WriteStartElement("rqt");

            writer.WriteAttributeString("fieldId", OpenXMLUtil.CvtToString(revision._FieldId));
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));
            writer.WriteAttributeString("ref", revision._CellArea.ToRefTo());

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes rcmt for a comment change, with action taken from
        /// RevisionHelper.ToRevisionActionValue. author and both lengths are always written, and
        /// the flags only when set.
        /// </summary>
        private void WriteRcmt(XmlTextWriter writer, RevisionCellComment revision)
        {
            writer.WriteStartElement("rcmt");
            writer.WriteAttributeString("sheetId", OpenXMLUtil.CvtToString(revision.TabId));
            writer.WriteAttributeString("cell", revision.CellName);
            writer.WriteAttributeString("guid", OpenXMLUtil.GuidToString(revision.Guid));
            writer.WriteAttributeString("action", RevisionHelper.ToRevisionActionValue(revision._ActionType));
            if (revision.AlwaysShow)
                writer.WriteAttributeString("alwaysShow", "1");
            if (revision._IsOldComment)
                writer.WriteAttributeString("old", "1");
            if (revision.IsHiddenRow)
                writer.WriteAttributeString("hiddenRow", "1");
            if (revision.IsHiddenColumn)
                writer.WriteAttributeString("hiddenColumn", "1");
            writer.WriteAttributeString("author", revision.Author);
            writer.WriteAttributeString("oldLength", OpenXMLUtil.CvtToString(revision._OldLength));
            writer.WriteAttributeString("newLength", OpenXMLUtil.CvtToString(revision._NewLength));

            writer.WriteEndElement();
        }

        /// <summary>
        /// A custom view change records only its guid and action.
        /// </summary>
        private void WriteRcv(XmlTextWriter writer, RevisionCustomView revision)
        {
            writer.WriteStartElement("rcv");
            writer.WriteAttributeString("guid", OpenXMLUtil.GuidToString(revision._Guid));
            writer.WriteAttributeString("action", RevisionHelper.ToRevisionActionValue(revision._ActionType));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes rdn for a defined-name change, with most values paired with their old
        /// counterparts. Numeric attributes are skipped when 0, string ones when null, and
        /// localSheetId when LocalTabId is -1.
        /// </summary>
        private void WriteRdn(XmlTextWriter writer, RevisionDefinedName revision)
        {
            writer.WriteStartElement("rdn");

            //attrs:
            if (revision.IsUndoRejected)
                writer.WriteAttributeString("ra", "1");
            writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(revision._Id));
            if (revision.IsFromRejection)
                writer.WriteAttributeString("ua", "1");
            {
                if (revision.LocalTabId != -1)
                {
                    writer.WriteAttributeString("localSheetId", OpenXMLUtil.CvtToString(revision.LocalTabId));
                }
            }
            if (revision.IsCustomView)
                writer.WriteAttributeString("customView", "1");
            writer.WriteAttributeString("name", revision._Name);
            if (revision.IsFunction)
                writer.WriteAttributeString("function", "1");
            if (revision.IsOldFunction)
                writer.WriteAttributeString("oldFunction", "1");
            if (revision.FunctionGroupId != 0)
                writer.WriteAttributeString("functionGroupId", OpenXMLUtil.CvtToString(revision.FunctionGroupId));
            if (revision.OldFunctionGroupId != 0)
                writer.WriteAttributeString("oldFunctionGroupId", OpenXMLUtil.CvtToString(revision.OldFunctionGroupId));
            if (revision.ShortcutKey != 0)
                writer.WriteAttributeString("shortcutKey", OpenXMLUtil.CvtToString(revision.ShortcutKey));
            if (revision.OldShortcutKey != 0)
                writer.WriteAttributeString("oldShortcutKey", OpenXMLUtil.CvtToString(revision.OldShortcutKey));
            if (revision.IsHidden)
            {
                writer.WriteAttributeString("hidden", "1");
            }
            if (revision.IsOldHidden)
            {
                writer.WriteAttributeString("oldHidden", "1");
            }
            if (revision.CustomMenu != null)
            {
                writer.WriteAttributeString("customMenu", revision.CustomMenu);
            }
            if (revision.OldCustomMenu != null)
            {
                writer.WriteAttributeString("oldCustomMenu", revision.OldCustomMenu);
            }
            if (revision.Description != null)
            {
                writer.WriteAttributeString("description", revision.Description);
            }
            if (revision.OldDescription != null)
            {
                writer.WriteAttributeString("oldDescription", revision.OldDescription);
            }
            if (revision.Help != null)
            {
                writer.WriteAttributeString("help", revision.Help);
            }
            if (revision.OldHelp != null)
            {
                writer.WriteAttributeString("oldHelp", revision.OldHelp);
            }
            if (revision.StatusBar != null)
            {
                writer.WriteAttributeString("statusBar", revision.StatusBar);
            }
            if (revision.OldStatusBar != null)
            {
                writer.WriteAttributeString("oldStatusBar", revision.OldStatusBar);
            }
            if (revision.Comment != null)
            {
                writer.WriteAttributeString("comment", revision.Comment);
            }
            if (revision.OldComment != null)
            {
                writer.WriteAttributeString("oldComment", revision.OldComment);
            }

            //children:
            if (revision._Formula != null)
            {
                // formula and oldFormula are written as child elements, passed through
                // TrimEqualMark. ExtLst follows them as raw XML.
                writer.WriteElementString("formula", OpenXMLUtil.TrimEqualMark(revision._Formula));
            }
            if (revision._OldFormula != null)
            {
                writer.WriteElementString("oldFormula", OpenXMLUtil.TrimEqualMark(revision._OldFormula));
            }

            if (revision.ExtLst != null)
            {
                writer.WriteRaw(revision.ExtLst);
            }

            //Ending:
            writer.WriteEndElement();
        }
    }
}
