/*
 * Writes one worksheet as a binary record stream into a zip entry. Write drives the whole part: it
 * emits an opening record and then a fixed sequence of sections, each built by a private helper,
 * and ends with a closing record. Most helpers write nothing when their source collection is null
 * or empty; otherwise they place their items between an opening and a closing record. Every helper
 * reads the same DataExpWorksheet given at construction and the shared export data it links to
 * (style table, workbook, relationship list), and writes directly to the stream passed in. The
 * output order is therefore exactly the order of calls in Write. Cell content comes from a
 * row/cell wrapper that is walked forward once, and every style index is mapped through the
 * exported style table.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Charts;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Built once per sheet from the workbook-level export data and that sheet's collected export
    /// data; Write then produces the sheet's part. Write may clear the sheet's cells afterwards
    /// when ClearData is set, so anything that runs later sees an empty Cells collection.
    /// </summary>
    internal class XlsbWorksheetWriter : XlsbEntryWriter
    {
        /// <summary>
        /// Source for everything written here: the worksheet itself, relationship ids assigned
        /// during export, collected hyperlinks, OLE objects, controls and tables, and through
        /// ExpData the shared style table, workbook and save options.
        /// </summary>
        [CXXRawPointerMember]
        private DataExpWorksheet sheetInfo;

        /// <summary>
        /// True unless the save options are XlsbSaveOptions with ExportAllColumnIndexes set.
        /// WriteCellTables uses it in the first argument it passes to every cell writer.
        /// </summary>
        private bool NotExportAllColumnIndexes;

        internal XlsbWorksheetWriter(DataExpWhole workbookInfo, DataExpWorksheet sheetInfo)
        {
            this.sheetInfo = sheetInfo;
            // The "as" cast gives null for save options of any other type. In that case the flag
            // keeps its default of true.
            XlsbSaveOptions xlsbSaveOptions = workbookInfo._saveOptions as XlsbSaveOptions;
            this.NotExportAllColumnIndexes = true;
            if (xlsbSaveOptions != null)
            {
                this.NotExportAllColumnIndexes = (xlsbSaveOptions.ExportAllColumnIndexes == false);
            }
        }

        internal override void Write(ZipOutputStream stream)
        {
            // Starts the zip entry named by the base class's EntryName, so every record written
            // below lands inside that entry.
            PalXmlStreamUtil.InitEntry(base.EntryName, stream);
            Worksheet worksheet = this.sheetInfo.Worksheet;
            // Opening record of type 129. It is paired with the type-130 record written near the
            // end of this method, and all other sections of the sheet fall between the two.
            XlsbRecord record = new XlsbRecord(129);
            record.WriteRecord(stream);
            XlsbWsPropRecord xlsbWsPropRecord = new XlsbWsPropRecord();
            xlsbWsPropRecord.SetWorksheet(worksheet);
            xlsbWsPropRecord.WriteRecord(stream);
            // The sections follow a fixed sequence: dimension, views, format info, column info,
            // then the cell table. Moving a call changes where its records appear in the part.
            this.WriteWsDim(stream);
            this.WriteWsViews(stream);
            this.WriteDefaultOptions(stream);
            this.WriteColInfos(stream);
            this.WriteCellTables(stream);
            Protection protection = this.sheetInfo.Worksheet.m_Protection;
            if (protection != null)
            {
                // The ISO protection record is written only when the protection carries a
                // non-empty algorithm name. The plain protection record is written whenever a
                // Protection object exists. For example, a sheet protected with an algorithm gets
                // both records, ISO first, while one without an algorithm gets only the plain
                // record.
                if (protection._AlgorithmInfo != null && !string.IsNullOrEmpty(protection._AlgorithmInfo.AlgorithmName))
                {
                    XlsbSheetProtectionIsoRecord xlsbSheetProtectionIsoRecord = new XlsbSheetProtectionIsoRecord(protection);
                    xlsbSheetProtectionIsoRecord.WriteRecord(stream);
                }
                XlsbSheetProtectionRecord xlsbSheetProtectionRecord = new XlsbSheetProtectionRecord(protection);
                xlsbSheetProtectionRecord.WriteRecord(stream);
            }
            this.WriteProtectedRanges(stream);
            this.WriteScenarios(stream);
            if (worksheet.HasAutofilter)
            {
                // Static helper. It takes the AutoFilter object directly rather than reading
                // sheetInfo.
                XlsbWorksheetWriter.WriteAutoFilter(worksheet.AutoFilter, stream);
            }
            this.WriteCustomViews(stream);
            // WriteMergedCells does no empty check of its own, so the guard here keeps an empty
            // merged-cells block out of the output.
            if (worksheet.Cells.mergeAreaList != null && worksheet.Cells.mergeAreaList.Count != 0)
            {
                this.WriteMergedCells(stream);
            }
            if (worksheet.HasConditionalFormattings)
            {
                // This call writes only the conditional formats without extended rules. Extended
                // rules are written later by WriteConditionalFormatting14, near the end of the
                // part.
                this.WriteConditionalFormat(stream);
            }
            if (worksheet.m_Validations.Count != 0)
            {
                this.WriteValidations(stream);
            }
            if (this.sheetInfo.HrefInfoList != null && this.sheetInfo.HrefInfoList.Count > 0)
            {
                this.WriteHyperlinks(stream);
            }
            // Sheet-level page setup, using the sheet's printer-settings relationship id and its
            // own break collections. WriteCustomViews calls the same helper with each view's
            // settings.
            this.WritePageSetup(worksheet.InnerPageSetup, this.sheetInfo.PrinterSettingsRId, worksheet.InnerHorizontalPageBreaks, worksheet.InnerVerticalPageBreaks, stream);
            // The drawing, legacy drawing, header/footer VML and background picture records are
            // each written only when a relationship id was assigned for them during export. Each
            // record carries just that id.
            if (this.sheetInfo.DrawingInfo != null && this.sheetInfo.DrawingInfo.RelId != null)
            {
                XlsbDrawingRecord xlsbDrawingRecord = new XlsbDrawingRecord(this.sheetInfo.DrawingInfo.RelId);
                xlsbDrawingRecord.WriteRecord(stream);
            }
            if (this.sheetInfo.VmlRelId != null)
            {
                XlsbLegacyDrawingRecord xlsbLegacyDrawingRecord = new XlsbLegacyDrawingRecord(this.sheetInfo.VmlRelId);
                xlsbLegacyDrawingRecord.WriteRecord(stream);
            }
            if (this.sheetInfo.HFVmlRelId != null)
            {
                XlsbLegacyDrawingHFRecord xlsbLegacyDrawingHFRecord = new XlsbLegacyDrawingHFRecord(this.sheetInfo.HFVmlRelId);
                xlsbLegacyDrawingHFRecord.WriteRecord(stream);
            }
            if (this.sheetInfo.BgPictureRId != null)
            {
                XlsbBKHimRecord xlsbBKHimRecord = new XlsbBKHimRecord(this.sheetInfo.BgPictureRId);
                xlsbBKHimRecord.WriteRecord(stream);
            }
            this.WriteOLeObjs(stream);
            this.WriteControls(stream);
            this.WriteTableParts(stream);
            if (worksheet.HasConditionalFormattings)
            {
                this.WriteConditionalFormatting14(stream);
            }
            this.WriteSparkGroups(stream);
            this.WriteSlicerIds(stream);
            this.WriteTimelineIds(stream);
            // The worksheet's uid string is parsed as a GUID and turned into its 16 bytes. A null
            // uid gives null, and WriteUId then writes nothing.
            byte[] data = (this.sheetInfo.Worksheet._uid == null) ? null : OpenXMLUtil.ParseGuid(this.sheetInfo.Worksheet._uid).ToByteArray();
            XlsbWorksheetWriter.WriteUId(stream, data);
            XlsbRecord record2 = new XlsbRecord(130);
            record2.WriteRecord(stream);
            // Cells are cleared only after the closing record, once the whole part has been
            // written, so the in-memory sheet is empty after a save with ClearData set.
            if (this.sheetInfo.ExpData._saveOptions.ClearData)
            {
                this.sheetInfo.Worksheet.Cells.Clear();
            }
        }

        /// <summary>
        /// Writes raw bytes instead of record objects: 8 fixed bytes, 3 fixed bytes, the first 16
        /// bytes of data, then 2 fixed bytes, which is 29 bytes in total. When data is null nothing
        /// is written. data must hold at least 16 bytes.
        /// </summary>
        internal static void WriteUId(System.IO.Stream stream, byte[] data)
        {
            if (data == null)
            {
            }
            else
            {
                byte[] buffer = new byte[]
                {37,
                    6,
                    1,
                    0,
                    0,
                    16,
                    0,
                    128
                };
                stream.Write(buffer, 0, 8);
                byte[] buffer2 = new byte[]
                {
                    128,
                    24,
                    16
                };
                stream.Write(buffer2, 0, 3);
                stream.Write(data, 0, 16);
                byte[] buffer3 = new byte[]
                {38,
                    0
                };
                stream.Write(buffer3, 0, 2);
            }
        }

        /// <summary>
        /// Writes the allow-edit ranges in two passes. The first pass covers ranges with a
        /// non-empty algorithm name and writes an ISO record and then a plain record for each. The
        /// second pass writes plain records for the rest. For example, ranges A (algorithm), B
        /// (none), C (algorithm) come out as A-ISO, A, C-ISO, C, B. An empty collection writes
        /// nothing.
        /// </summary>
        private void WriteProtectedRanges(System.IO.Stream stream)
        {
            ProtectedRangeCollection allowEditRanges = this.sheetInfo.Worksheet.AllowEditRanges;
            if (allowEditRanges.Count == 0)
            {
            }
            else
            {
                for (int i = 0; i < allowEditRanges.Count; i++)
                {
                    ProtectedRange protectedRange = allowEditRanges[i];
                    if (protectedRange._AlgorithmInfo != null && !string.IsNullOrEmpty(protectedRange._AlgorithmInfo.AlgorithmName))
                    {
                        BrtRangeProtectionIsoRecord brtRangeProtectionIsoRecord = new BrtRangeProtectionIsoRecord(protectedRange);
                        brtRangeProtectionIsoRecord.WriteRecord(stream);
                        BrtRangeProtectionRecord brtRangeProtectionRecord = new BrtRangeProtectionRecord(protectedRange);
                        brtRangeProtectionRecord.WriteRecord(stream);
                    }
                }
                for (int j = 0; j < allowEditRanges.Count; j++)
                {
                    ProtectedRange protectedRange2 = allowEditRanges[j];
                    if (protectedRange2._AlgorithmInfo == null || string.IsNullOrEmpty(protectedRange2._AlgorithmInfo.AlgorithmName))
                    {
                        BrtRangeProtectionRecord brtRangeProtectionRecord2 = new BrtRangeProtectionRecord(protectedRange2);
                        brtRangeProtectionRecord2.WriteRecord(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the used-range dimension as a hand-built 19-byte record. The upper bounds come
        /// from the internal max row and column, and the lower bounds from Cells.MinRow and
        /// MinColumn.
        /// </summary>
        private void WriteWsDim(System.IO.Stream stream)
        {
            Cells cells = this.sheetInfo.Worksheet.Cells;
            int internalMaxRow = cells.GetInternalMaxRow(0);
            int internalMaxColumn = cells.GetInternalMaxColumn(-1);
            int firstRow = 0;
            int firstColumn = 0;
            // An empty sheet reports a negative max row or column. The area then collapses to the
            // single cell 0,0 to 0,0, and MinRow and MinColumn are not consulted.
            if (internalMaxRow < 0 || internalMaxColumn < 0)
            {
                internalMaxRow = (internalMaxColumn = 0);
            }
            else
            {
                firstRow = cells.MinRow;
                firstColumn = cells.MinColumn;
            }
            // Layout: three fixed header bytes at offsets 0 to 2, then the cell area written by
            // XlsbHelper.WriteRef from offset 3, which fills the remaining 16 bytes.
            byte[] buffer = new byte[19];
            buffer[0] = 148;
            buffer[1] = 1;
            buffer[2] = 16;
            XlsbHelper.WriteRef(CellArea.CreateCellArea(firstRow, firstColumn, internalMaxRow, internalMaxColumn), buffer, 3);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Nothing is written when there are no scenarios. Otherwise the manager record is built
        /// from the whole collection, and each scenario gets its own record, then one record per
        /// input cell, then a type-503 record. A type-501 record closes the manager block.
        /// </summary>
        private void WriteScenarios(System.IO.Stream stream)
        {
            ScenarioCollection scenarios = this.sheetInfo.Worksheet.m_Scenarios;
            if (scenarios == null || scenarios.Count == 0)
            {
            }
            else
            {
                BrtBeginScenManRecord brtBeginScenManRecord = new BrtBeginScenManRecord(scenarios);
                brtBeginScenManRecord.WriteRecord(stream);
                foreach (Scenario scenario in scenarios)
                {
                    BrtBeginSctRecord brtBeginSctRecord = new BrtBeginSctRecord(scenario);
                    brtBeginSctRecord.WriteRecord(stream);
                    foreach (ScenarioInputCell cell in scenario.InputCells)
                    {
                        BrtSlcRecord brtSlcRecord = new BrtSlcRecord(cell);
                        brtSlcRecord.WriteRecord(stream);
                    }
                    XlsbRecord.WriteHeaderRecord(503, stream);
                }
                XlsbRecord.WriteHeaderRecord(501, stream);
            }
        }

        /// <summary>
        /// Custom views are written between records 422 and 425. Each view gets its own record,
        /// then its panes and selections when they are set, then its own page setup and breaks, and
        /// finally a type-424 record.
        /// </summary>
        private void WriteCustomViews(System.IO.Stream stream)
        {
            CustomSheetViewCollection customViews = this.sheetInfo.Worksheet.m_CViews;
            if (customViews == null || customViews.Count == 0)
            {
            }
            else
            {
                XlsbRecord xlsbRecord = new XlsbRecord(422);
                xlsbRecord.WriteRecord(stream);
                foreach (CustomSheetView customSheetView in customViews)
                {
                    BrtBeginUserShViewRecord brtBeginUserShViewRecord = new BrtBeginUserShViewRecord(customSheetView);
                    brtBeginUserShViewRecord.WriteRecord(stream);
                    if (customSheetView.WorksheetView._Panes != null)
                    {
                        this.WritePanes(customSheetView.WorksheetView._Panes, customSheetView.IsPaneFrozen, stream);
                    }
                    if (customSheetView.WorksheetView._Selections != null)
                    {
                        this.WriteSelections(customSheetView.WorksheetView._Selections, stream);
                    }
                    // Each view carries its own page setup, printer-settings relationship id and
                    // break collections, so the sheet-level values are not reused here.
                    this.WritePageSetup(customSheetView.m_PageSetup, customSheetView.PrinterSettingRelId, customSheetView.m_hBreaks, customSheetView.m_vBreaks, stream);
                    XlsbRecord xlsbRecord2 = new XlsbRecord(424);
                    xlsbRecord2.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord3 = new XlsbRecord(425);
                xlsbRecord3.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Writes the extended conditional-format section. It is emitted only when at least one
        /// collection reports extended formatting, and it is wrapped in an FRT begin record, record
        /// 1135 … record 1136, and a type-36 record.
        /// </summary>
        private void WriteConditionalFormatting14(System.IO.Stream stream)
        {
            ConditionalFormattingCollection m_ConditionalFormattings = this.sheetInfo.Worksheet.m_ConditionalFormattings;
            if (m_ConditionalFormattings == null || m_ConditionalFormattings.Count < 1 || !m_ConditionalFormattings.HasX14ConditionalFormatting())
            {
            }
            else
            {
                XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
                xlsbBrtFRTBeginRecord.WriteRecord(stream);
                XlsbRecord xlsbRecord = new XlsbRecord(1135);
                xlsbRecord.WriteRecord(stream);
                int i = 0;
                while (i < m_ConditionalFormattings.Count)
                {
                    FormatConditionCollection formatConditionCollection = m_ConditionalFormattings[i];
                    // Only collections that report extended formatting for the argument true are
                    // written here. Each one writes its own begin record, then every condition in
                    // it as a rule record, its type-specific block and a type-1049 record, then a
                    // type-1047 record.
                    if (formatConditionCollection.HasX14ConditionalFormatting(true))
                    {
                        XlsbBeginConditionalFormattingRecord14 xlsbBeginConditionalFormattingRecord = new XlsbBeginConditionalFormattingRecord14();
                        xlsbBeginConditionalFormattingRecord.SetFormatCondtions(formatConditionCollection);
                        xlsbBeginConditionalFormattingRecord.WriteRecord(stream);
                        for (int j = 0; j < formatConditionCollection.Count; j++)
                        {
                            FormatCondition formatCondition = formatConditionCollection[j];
                            XlsbBeginRule14Record xlsbBeginRule14Record = new XlsbBeginRule14Record();
                            xlsbBeginRule14Record.SetFormatContion(formatCondition);
                            xlsbBeginRule14Record.WriteRecord(stream);
                            // Color scales, data bars and icon sets get an extended block. Every
                            // other condition type gets only its rule record and the closing
                            // type-1049 record.
                            switch (formatCondition.Type)
                            {
                                case FormatConditionType.ColorScale:
                                    this.WriteColorScale14(formatCondition, stream);
                                    break;
                                case FormatConditionType.DataBar:
                                    this.WriteDataBar14(formatCondition, stream);
                                    break;
                                case FormatConditionType.IconSet:
                                    this.WriteIconSet14(formatCondition, stream);
                                    break;
                            }
                            XlsbRecord xlsbRecord2 = new XlsbRecord(1049);
                            xlsbRecord2.WriteRecord(stream);
                        }
                        XlsbRecord xlsbRecord3 = new XlsbRecord(1047);
                        xlsbRecord3.WriteRecord(stream);
                    }
                    i++;
                }
                XlsbRecord xlsbRecord4 = new XlsbRecord(1136);
                xlsbRecord4.WriteRecord(stream);
                XlsbRecord xlsbRecord5 = new XlsbRecord(36);
                xlsbRecord5.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Sparkline groups sit inside an FRT begin record and record 1058. Each group writes its
        /// own record, then record 1056, one record per sparkline, record 1057 and record 1042.
        /// Records 1059 and 36 close the section. Nothing is written when there are no groups.
        /// </summary>
        private void WriteSparkGroups(System.IO.Stream stream)
        {
            SparklineGroupCollection m_SparklineGroups = this.sheetInfo.Worksheet.m_SparklineGroups;
            if (m_SparklineGroups == null || m_SparklineGroups.Count == 0)
            {
            }
            else
            {
                XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
                xlsbBrtFRTBeginRecord.WriteRecord(stream);
                XlsbRecord xlsbRecord = new XlsbRecord(1058);
                xlsbRecord.WriteRecord(stream);
                foreach (SparklineGroup sparklineGroup in m_SparklineGroups)
                {
                    xlsbRecord = new XlsbBrtBeginSparklineGroup(sparklineGroup);
                    xlsbRecord.WriteRecord(stream);
                    xlsbRecord = new XlsbRecord(1056);
                    xlsbRecord.WriteRecord(stream);
                    foreach (Sparkline sparkline in sparklineGroup.Sparklines)
                    {
                        xlsbRecord = new XlsbBrtSparklineRecord(sparkline);
                        xlsbRecord.WriteRecord(stream);
                    }
                    xlsbRecord = new XlsbRecord(1057);
                    xlsbRecord.WriteRecord(stream);
                    xlsbRecord = new XlsbRecord(1042);
                    xlsbRecord.WriteRecord(stream);
                }
                xlsbRecord = new XlsbRecord(1059);
                xlsbRecord.WriteRecord(stream);
                xlsbRecord = new XlsbRecord(36);
                xlsbRecord.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Scans the sheet's relationships for timeline relationships, in the enumeration order of
        /// Map.Values, and writes one timeline record per match, each carrying the relationship id.
        /// </summary>
        private void WriteTimelineIds(System.IO.Stream stream)
        {
            RelHashMap relList = this.sheetInfo.RelList;
            if (relList == null)
            {
            }
            else
            {
                // The opening records are written lazily, just before the first match, and this
                // flag records whether that has happened. With no timeline relationship the whole
                // section is omitted. With two matches the output is opening, item, 2090, item,
                // 2090, then 2088 and 36.
                bool flag = true;
                foreach (DataRelationship dataRelationship in relList.Map.Values)
                {
                    if (dataRelationship.Type.Equals("http://schemas.microsoft.com/office/2011/relationships/timeline"))
                    {
                        if (flag)
                        {
                            // Timelines use their own FRT begin record type here, while slicers,
                            // sparklines and extended conditional formats use
                            // XlsbBrtFRTBeginRecord.
                            XlsbTimelineBrtFRTBeginRecord xlsbTimelineBrtFRTBeginRecord = new XlsbTimelineBrtFRTBeginRecord();
                            xlsbTimelineBrtFRTBeginRecord.WriteRecord(stream);
                            XlsbRecord xlsbRecord = new XlsbRecord(2087);
                            xlsbRecord.WriteRecord(stream);
                            flag = false;
                        }
                        XlsbBrtBeginTimelineExRecord xlsbBrtBeginTimelineExRecord = new XlsbBrtBeginTimelineExRecord(dataRelationship.Id);
                        xlsbBrtBeginTimelineExRecord.WriteRecord(stream);
                        XlsbRecord xlsbRecord2 = new XlsbRecord(2090);
                        xlsbRecord2.WriteRecord(stream);
                    }
                }
                if (flag == false)
                {
                    XlsbRecord xlsbRecord3 = new XlsbRecord(2088);
                    xlsbRecord3.WriteRecord(stream);
                    XlsbRecord xlsbRecord4 = new XlsbRecord(36);
                    xlsbRecord4.WriteRecord(stream);
                }
            }
        }

        /// <summary>
        /// Works the same way as WriteTimelineIds, but for slicer relationships. The section opens
        /// on the first match with an FRT begin record and record 1079. Each match writes its id
        /// and a type-1082 record, and records 1080 and 36 close the section only if it was opened.
        /// </summary>
        private void WriteSlicerIds(System.IO.Stream stream)
        {
            RelHashMap relList = this.sheetInfo.RelList;
            if (relList == null)
            {
            }
            else
            {
                bool flag = true;
                foreach (DataRelationship dataRelationship in relList.Map.Values)
                {
                    if (dataRelationship.Type.Equals("http://schemas.microsoft.com/office/2007/relationships/slicer"))
                    {
                        if (flag)
                        {
                            XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
                            xlsbBrtFRTBeginRecord.WriteRecord(stream);
                            XlsbRecord xlsbRecord = new XlsbRecord(1079);
                            xlsbRecord.WriteRecord(stream);
                            flag = false;
                        }
                        XlsbBrtBeginSlicerExRecord xlsbBrtBeginSlicerExRecord = new XlsbBrtBeginSlicerExRecord(dataRelationship.Id);
                        xlsbBrtBeginSlicerExRecord.WriteRecord(stream);
                        XlsbRecord xlsbRecord2 = new XlsbRecord(1082);
                        xlsbRecord2.WriteRecord(stream);
                    }
                }
                if (flag == false)
                {
                    XlsbRecord xlsbRecord3 = new XlsbRecord(1080);
                    xlsbRecord3.WriteRecord(stream);
                    XlsbRecord xlsbRecord4 = new XlsbRecord(36);
                    xlsbRecord4.WriteRecord(stream);
                }
            }
        }

        /// <summary>
        /// Writes OLE objects between records 638 and 640. Each list entry is cast to
        /// DataExpOleObject, so the list must hold only that type. An empty list writes nothing.
        /// </summary>
        private void WriteOLeObjs(System.IO.Stream stream)
        {
            ArrayList oleObjDataList = this.sheetInfo.OleObjDataList;
            int count = oleObjDataList.Count;
            if (count == 0)
            {
            }
            else
            {
                XlsbRecord xlsbRecord = new XlsbRecord(638);
                xlsbRecord.WriteRecord(stream);
                for (int i = 0; i < count; i++)
                {
                    DataExpOleObject dataExpOleObject = (DataExpOleObject)oleObjDataList[i];
                    XlsbOleObjectRecord xlsbOleObjectRecord = new XlsbOleObjectRecord(dataExpOleObject);
                    xlsbOleObjectRecord.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord2 = new XlsbRecord(640);
                xlsbRecord2.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Writes ActiveX controls between records 643 and 645, one record per DataExpControl, in
        /// list order. No controls means no section.
        /// </summary>
        private void WriteControls(System.IO.Stream stream)
        {
            if (this.sheetInfo.ControlList.Count == 0)
            {
            }
            else
            {
                XlsbRecord xlsbRecord = new XlsbRecord(643);
                xlsbRecord.WriteRecord(stream);
                List<DataExpControl> controlList = this.sheetInfo.ControlList;
                for (int i = 0; i < controlList.Count; i++)
                {
                    DataExpControl control = controlList[i];
                    XlsbActiveXRecord xlsbActiveXRecord = new XlsbActiveXRecord(control);
                    xlsbActiveXRecord.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord2 = new XlsbRecord(645);
                xlsbRecord2.WriteRecord(stream);
            }
        }

        /// <summary>
        /// The opening type-660 record carries the table count. Each table then contributes a
        /// record holding its relationship id, and a type-662 record closes the section. Entries in
        /// Tables are cast to DataListObject.
        /// </summary>
        private void WriteTableParts(System.IO.Stream stream)
        {
            int count = this.sheetInfo.Tables.Count;
            if (count == 0)
            {
            }
            else
            {
                XlsbRecord xlsbRecord = new XlsbRecord(660, count);
                xlsbRecord.WriteRecord(stream);
                IEnumerator enumerator = this.sheetInfo.Tables.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DataListObject dataListObject = (DataListObject)enumerator.Current;
                    XlsbTablePartRecord xlsbTablePartRecord = new XlsbTablePartRecord(dataListObject.Rel.Id);
                    xlsbTablePartRecord.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord2 = new XlsbRecord(662);
                xlsbRecord2.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Writes the sheet-wide format info record built from the worksheet. It is written on
        /// every call, with no condition.
        /// </summary>
        private void WriteDefaultOptions(System.IO.Stream stream)
        {
            XlsbWsFmtInfoRecord xlsbWsFmtInfoRecord = new XlsbWsFmtInfoRecord(this.sheetInfo.Worksheet);
            xlsbWsFmtInfoRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Writes the autofilter block, starting with a record for the filter range and ending with
        /// a type-162 record. Each filter column that is not skipped contributes a column record, a
        /// block for its filter type and a type-164 record.
        /// </summary>
        internal static void WriteAutoFilter(AutoFilter autoFilter, System.IO.Stream stream)
        {
            XlsbBeginAutoFilterRecord xlsbBeginAutoFilterRecord = new XlsbBeginAutoFilterRecord(autoFilter.RangeArea);
            xlsbBeginAutoFilterRecord.WriteRecord(stream);
            foreach (FilterColumn filterColumn in autoFilter.m_FilterColumns)
            {
                // A column is skipped when it has no filter, shows its button and does not hide
                // it. Any column with a filter, a hidden button or ShowButton false is written.
                if (filterColumn.FilterType == FilterType.None && filterColumn.ShowButton && !filterColumn.HiddenButton)
                {
                }
                else
                {
                    XlsbBeginFilterColumnRecord xlsbBeginFilterColumnRecord = new XlsbBeginFilterColumnRecord(filterColumn);
                    xlsbBeginFilterColumnRecord.WriteRecord(stream);
                    switch (filterColumn.FilterType)
                    {
                        case FilterType.Top10:
                            {
                                Top10Filter top10Filter = (Top10Filter)filterColumn.Filter;
                                XlsbTop10FilterRecord xlsbTop10FilterRecord = new XlsbTop10FilterRecord();
                                xlsbTop10FilterRecord.SetTop10Filter(top10Filter);
                                xlsbTop10FilterRecord.WriteRecord(stream);
                                break;
                            }
                        case FilterType.DynamicFilter:
                            {
                                DynamicFilter dynamicFilter = (DynamicFilter)filterColumn.Filter;
                                XlsbDynamicFilterRecord xlsbDynamicFilterRecord = new XlsbDynamicFilterRecord();
                                xlsbDynamicFilterRecord.SetDynamicFilter(dynamicFilter);
                                xlsbDynamicFilterRecord.WriteRecord(stream);
                                break;
                            }
                        case FilterType.IconFilter:
                            {
                                IconFilter iconFilter = (IconFilter)filterColumn.Filter;
                                XlsbIconFilterRecord xlsbIconFilterRecord = new XlsbIconFilterRecord();
                                xlsbIconFilterRecord.SetIconFilter(iconFilter);
                                xlsbIconFilterRecord.WriteRecord(stream);
                                break;
                            }
                        case FilterType.ColorFilter:
                            {
                                ColorFilter colorFilter = (ColorFilter)filterColumn.Filter;
                                XlsbColorFilterRecord xlsbColorFilterRecord = new XlsbColorFilterRecord();
                                xlsbColorFilterRecord.SetColorFilter(colorFilter);
                                xlsbColorFilterRecord.WriteRecord(stream);
                                break;
                            }
                        case FilterType.CustomFilters:
                            {
                                CustomFilterCollection customFilterCollection = (CustomFilterCollection)filterColumn.Filter;
                                int num = 0;
                                // The value stored in record 172 is 1 only when the custom filters
                                // are combined with And and there is more than one of them. An And
                                // collection holding a single filter stores 0.
                                if (customFilterCollection.And && customFilterCollection.Count > 1)
                                {
                                    num = 1;
                                }
                                XlsbRecord xlsbRecord = new XlsbRecord(172, num);
                                xlsbRecord.WriteRecord(stream);
                                for (int i = 0; i < customFilterCollection.Count; i++)
                                {
                                    CustomFilter customFilter = customFilterCollection[i];
                                    XlsbCustomFilterRecord xlsbCustomFilterRecord = new XlsbCustomFilterRecord();
                                    xlsbCustomFilterRecord.SetCustomFilter(customFilter);
                                    xlsbCustomFilterRecord.WriteRecord(stream);
                                }
                                XlsbRecord xlsbRecord2 = new XlsbRecord(173);
                                xlsbRecord2.WriteRecord(stream);
                                break;
                            }
                        case FilterType.MultipleFilters:
                            {
                                MultipleFilterCollection multipleFilterCollection = (MultipleFilterCollection)filterColumn.Filter;
                                XlsbBeginFiltersRecord xlsbBeginFiltersRecord = new XlsbBeginFiltersRecord(multipleFilterCollection);
                                xlsbBeginFiltersRecord.WriteRecord(stream);
                                for (int j = 0; j < multipleFilterCollection.Count; j++)
                                {
                                    object value = multipleFilterCollection[j];
                                    // Entries of a multiple-filter collection are either
                                    // DateTimeGroupItem objects or plain strings. Anything that is
                                    // not a DateTimeGroupItem is cast to string.
                                    DateTimeGroupItem dateTimeGroupItem = value as DateTimeGroupItem;
                                    if (dateTimeGroupItem != null)
                                    {
                                        XlsbDateTimeGroupItemRecord xlsbDateTimeGroupItemRecord = new XlsbDateTimeGroupItemRecord();
                                        xlsbDateTimeGroupItemRecord.SetDateTimeGroupItem(dateTimeGroupItem);
                                        xlsbDateTimeGroupItemRecord.WriteRecord(stream);
                                    }
                                    else
                                    {
                                        XlsbFilterRecord xlsbFilterRecord = new XlsbFilterRecord((string)value);
                                        xlsbFilterRecord.WriteRecord(stream);
                                    }
                                }
                                XlsbRecord xlsbRecord3 = new XlsbRecord(166);
                                xlsbRecord3.WriteRecord(stream);
                                break;
                            }
                    }
                    XlsbRecord xlsbRecord4 = new XlsbRecord(164);
                    xlsbRecord4.WriteRecord(stream);
                }
            }
            XlsbRecord xlsbRecord5 = new XlsbRecord(162);
            xlsbRecord5.WriteRecord(stream);
        }

        /// <summary>
        /// Used for the sheet and for each custom view. Print options, margins and page setup come
        /// first, then row breaks and column breaks, then header/footer and a type-480 record. The
        /// breaks are written even when pageSetup is null; the other records need a non-null
        /// pageSetup.
        /// </summary>
        private void WritePageSetup(PageSetup pageSetup, string relId, HorizontalPageBreakCollection hBreaks, VerticalPageBreakCollection vBreaks, System.IO.Stream stream)
        {
            if (pageSetup != null)
            {
                XlsbPrintOptionsRecord xlsbPrintOptionsRecord = new XlsbPrintOptionsRecord(pageSetup);
                xlsbPrintOptionsRecord.WriteRecord(stream);
                XlsbMarginsRecord xlsbMarginsRecord = new XlsbMarginsRecord(pageSetup);
                xlsbMarginsRecord.WriteRecord(stream);
                XlsbPageSetupRecord xlsbPageSetupRecord = new XlsbPageSetupRecord(pageSetup, relId);
                xlsbPageSetupRecord.WriteRecord(stream);
            }
            // Row breaks come from the horizontal break collection and column breaks from the
            // vertical one. Each non-empty collection gets an opening record built from the whole
            // collection, one break record per entry and a closing record (393 or 395).
            if (hBreaks != null && hBreaks.Count > 0)
            {
                XlsbBeginRowBreakRecord xlsbBeginRowBreakRecord = new XlsbBeginRowBreakRecord(hBreaks);
                xlsbBeginRowBreakRecord.WriteRecord(stream);
                for (int i = 0; i < hBreaks.Count; i++)
                {
                    XlsbBRKRecord xlsbBRKRecord = new XlsbBRKRecord();
                    xlsbBRKRecord.SetHBreak(hBreaks[i]);
                    xlsbBRKRecord.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord = new XlsbRecord(393);
                xlsbRecord.WriteRecord(stream);
            }
            if (vBreaks != null && vBreaks.Count > 0)
            {
                XlsbBeginColBreakRecord xlsbBeginColBreakRecord = new XlsbBeginColBreakRecord(vBreaks);
                xlsbBeginColBreakRecord.WriteRecord(stream);
                for (int j = 0; j < vBreaks.Count; j++)
                {
                    XlsbBRKRecord xlsbBRKRecord2 = new XlsbBRKRecord();
                    xlsbBRKRecord2.SetVBreak(vBreaks[j]);
                    xlsbBRKRecord2.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord2 = new XlsbRecord(395);
                xlsbRecord2.WriteRecord(stream);
            }
            if (pageSetup != null)
            {
                XlsbHeaderFooterRecord xlsbHeaderFooterRecord = new XlsbHeaderFooterRecord();
                xlsbHeaderFooterRecord.SetHeaderFooter(pageSetup);
                xlsbHeaderFooterRecord.WriteRecord(stream);
                XlsbRecord xlsbRecord3 = new XlsbRecord(480);
                xlsbRecord3.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Called only when the list is non-empty. Each entry is cast to DataExpHyperlink and
        /// written as its own record, with no surrounding records.
        /// </summary>
        private void WriteHyperlinks(System.IO.Stream stream)
        {
            for (int i = 0; i < this.sheetInfo.HrefInfoList.Count; i++)
            {
                DataExpHyperlink dataExpHyperlink = (DataExpHyperlink)this.sheetInfo.HrefInfoList[i];
                XlsbHLinkRecord xlsbHLinkRecord = new XlsbHLinkRecord();
                xlsbHLinkRecord.SetLink(dataExpHyperlink);
                xlsbHLinkRecord.WriteRecord(stream);
            }
        }

        /// <summary>
        /// The opening record is built from the whole validation collection. One record follows per
        /// validation, and a type-574 record closes the section. An empty collection writes
        /// nothing.
        /// </summary>
        private void WriteValidations(System.IO.Stream stream)
        {
            ValidationCollection m_Validations = this.sheetInfo.Worksheet.m_Validations;
            if (m_Validations.Count == 0)
            {
            }
            else
            {
                XlsbBeginDVS xlsbBeginDVS = new XlsbBeginDVS();
                xlsbBeginDVS.SetDVs(m_Validations);
                xlsbBeginDVS.WriteRecord(stream);
                for (int i = 0; i < m_Validations.Count; i++)
                {
                    Validation validation = m_Validations[i];
                    XlsbDvalRecord xlsbDvalRecord = new XlsbDvalRecord();
                    xlsbDvalRecord.SetDataValidation(validation);
                    xlsbDvalRecord.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord = new XlsbRecord(574);
                xlsbRecord.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Writes the plain conditional-format section. Each collection gets a begin record, then
        /// for each condition a rule record, its type block and a type-464 record, then a type-462
        /// record.
        /// </summary>
        private void WriteConditionalFormat(System.IO.Stream stream)
        {
            if (!this.sheetInfo.Worksheet.HasConditionalFormattings)
            {
            }
            else
            {
                foreach (FormatConditionCollection formatConditionCollection in this.sheetInfo.Worksheet.m_ConditionalFormattings)
                {
                    // Collections that contain any extended condition, counted with the argument
                    // false, are skipped entirely here.
                    if (formatConditionCollection.CountOfX14ConditionalFormatting(false) != 0)
                    {
                    }
                    else
                    {
                        XlsbBeginConditionalFormattingRecord xlsbBeginConditionalFormattingRecord = new XlsbBeginConditionalFormattingRecord();
                        xlsbBeginConditionalFormattingRecord.SetFormatCondtions(formatConditionCollection);
                        xlsbBeginConditionalFormattingRecord.WriteRecord(stream);
                        for (int i = 0; i < formatConditionCollection.Count; i++)
                        {
                            FormatCondition formatCondition = formatConditionCollection[i];
                            XlsbBeginRuleRecord xlsbBeginRuleRecord = new XlsbBeginRuleRecord();
                            xlsbBeginRuleRecord.SetFormatContion(formatCondition);
                            xlsbBeginRuleRecord.WriteRecord(stream);
                            // Icon sets, data bars and color scales get a type block. Other
                            // condition types get only their rule record.
                            if (formatCondition.Type == FormatConditionType.IconSet)
                            {
                                this.WriteIconSet(formatCondition, stream);
                            }
                            else
                            {
                                if (formatCondition.Type == FormatConditionType.DataBar)
                                {
                                    this.WriteDataBar(formatCondition, stream);
                                    // After the plain data bar block, an FRT-wrapped extension
                                    // record is written that carries the condition's ID as bytes,
                                    // closed by a type-36 record.
                                    XlsbBrtFRTBeginRecord xlsbBrtFRTBeginRecord = new XlsbBrtFRTBeginRecord();
                                    xlsbBrtFRTBeginRecord.WriteRecord(stream);
                                    XlsbBrtCFRuleExtRecord xlsbBrtCFRuleExtRecord = new XlsbBrtCFRuleExtRecord(formatCondition.ID.ToByteArray());
                                    xlsbBrtCFRuleExtRecord.WriteRecord(stream);
                                    XlsbRecord xlsbRecord = new XlsbRecord(36);
                                    xlsbRecord.WriteRecord(stream);
                                }
                                else
                                {
                                    if (formatCondition.Type == FormatConditionType.ColorScale)
                                    {
                                        this.WriteColorScale(formatCondition, stream);
                                    }
                                }
                            }
                            XlsbRecord xlsbRecord2 = new XlsbRecord(464);
                            xlsbRecord2.WriteRecord(stream);
                        }
                        XlsbRecord xlsbRecord3 = new XlsbRecord(462);
                        xlsbRecord3.WriteRecord(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a plain icon set: a begin record with the extended flag false, one threshold
        /// record per cfvo, and a type-466 record.
        /// </summary>
        private void WriteIconSet(FormatCondition fc, System.IO.Stream stream)
        {
            IconSet iconSet = fc.IconSet;
            XlsbBeginIconSetRecord xlsbBeginIconSetRecord = new XlsbBeginIconSetRecord(false);
            xlsbBeginIconSetRecord.SetIconSet(iconSet);
            xlsbBeginIconSetRecord.WriteRecord(stream);
            for (int i = 0; i < iconSet.Cfvos.Count; i++)
            {
                ConditionalFormattingValue cfvo = iconSet.Cfvos[i];
                this.WriteCfvo(cfvo, false, stream);
            }
            XlsbRecord xlsbRecord = new XlsbRecord(466);
            xlsbRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Writes the extended form of an icon set. It matches WriteIconSet except that the cfvos
        /// use the extended flag and the closing record is 1155.
        /// </summary>
        private void WriteIconSet14(FormatCondition fc, System.IO.Stream stream)
        {
            IconSet iconSet = fc.IconSet;
            XlsbBeginIconSetRecord xlsbBeginIconSetRecord = new XlsbBeginIconSetRecord(true);
            xlsbBeginIconSetRecord.SetIconSet(iconSet);
            xlsbBeginIconSetRecord.WriteRecord(stream);
            for (int i = 0; i < iconSet.Cfvos.Count; i++)
            {
                ConditionalFormattingValue cfvo = iconSet.Cfvos[i];
                this.WriteCfvo(cfvo, true, stream);
            }
            // Per-icon records are added only for custom icon sets, one per CfIcons entry, after
            // all thresholds.
            if (iconSet.IsCustom)
            {
                for (int j = 0; j < iconSet.CfIcons.Count; j++)
                {
                    ConditionalFormattingIcon icon = iconSet.CfIcons[j];
                    XlsbBrtCFIconRecord xlsbBrtCFIconRecord = new XlsbBrtCFIconRecord(icon);
                    xlsbBrtCFIconRecord.WriteRecord(stream);
                }
            }
            XlsbRecord xlsbRecord = new XlsbRecord(1155);
            xlsbRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Shared by the icon set, data bar and color scale writers. isX14 selects the plain or
        /// extended form of the cfvo record.
        /// </summary>
        private void WriteCfvo(ConditionalFormattingValue cfvo, bool isX14, System.IO.Stream stream)
        {
            XlsbCfvoRecord xlsbCfvoRecord = new XlsbCfvoRecord(cfvo, isX14);
            xlsbCfvoRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Writes a plain data bar: the begin record, the minimum and then the maximum cfvo, one
        /// bar color, and a type-468 record.
        /// </summary>
        private void WriteDataBar(FormatCondition fc, System.IO.Stream stream)
        {
            DataBar dataBar = fc.DataBar;
            XlsbBeginDataBarRecord xlsbBeginDataBarRecord = new XlsbBeginDataBarRecord(dataBar, false);
            xlsbBeginDataBarRecord.WriteRecord(stream);
            this.WriteCfvo(dataBar._minCfvo, false, stream);
            this.WriteCfvo(dataBar._maxCfvo, false, stream);
            XlsbColorRecord xlsbColorRecord = new XlsbColorRecord(dataBar.ColorInfo, this.sheetInfo.ExpData.Workbook, false);
            xlsbColorRecord.WriteRecord(stream);
            XlsbRecord xlsbRecord = new XlsbRecord(468);
            xlsbRecord.WriteRecord(stream);
        }

        private void WriteDataBar14(FormatCondition fc, System.IO.Stream stream)
        {
            DataBar dataBar = fc.DataBar;
            XlsbBeginDataBarRecord xlsbBeginDataBarRecord = new XlsbBeginDataBarRecord(dataBar, true);
            xlsbBeginDataBarRecord.WriteRecord(stream);
            this.WriteCfvo(dataBar._minCfvo, true, stream);
            this.WriteCfvo(dataBar._maxCfvo, true, stream);
            // Optional colors are collected in a fixed order: the border color if the border is
            // solid, the negative fill if it is a color type, the negative border if it is a color
            // type, and the axis color if there is an axis. For example, a solid border with an
            // axis and no negative colors writes two color records, border then axis.
            ArrayList arrayList = new ArrayList();
            if (dataBar.BarBorder.Type == DataBarBorderType.Solid)
            {
                arrayList.Add(dataBar.BarBorder.ColorInfo);
            }
            if (dataBar.NegativeBarFormat.ColorType == DataBarNegativeColorType.Color)
            {
                arrayList.Add(dataBar.NegativeBarFormat.ColorInfo);
            }
            if (dataBar.NegativeBarFormat.BorderColorType == DataBarNegativeColorType.Color)
            {
                arrayList.Add(dataBar.NegativeBarFormat.BorderColorInfo);
            }
            if (dataBar.AxisPosition != DataBarAxisPosition.None)
            {
                arrayList.Add(dataBar.AxisColorInfo);
            }
            Workbook workbook = this.sheetInfo.ExpData.Workbook;
            IEnumerator enumerator = arrayList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                object clr = enumerator.Current;
                XlsbColorRecord xlsbColorRecord = new XlsbColorRecord((InternalColor)clr, workbook, true);
                xlsbColorRecord.WriteRecord(stream);
            }
            XlsbRecord xlsbRecord = new XlsbRecord(1156);
            xlsbRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Writes a plain color scale between records 469 and 470. The cfvos come first (min,
        /// optional mid, max), then the colors in the same order.
        /// </summary>
        private void WriteColorScale(FormatCondition fc, System.IO.Stream stream)
        {
            ColorScale colorScale = fc.ColorScale;
            XlsbRecord xlsbRecord = new XlsbRecord(469);
            xlsbRecord.WriteRecord(stream);
            this.WriteCfvo(colorScale._minCfvo, false, stream);
            // The mid point is included only when a mid cfvo exists, and the mid color below
            // follows the same check. A two-color scale therefore writes two cfvos and two colors,
            // and a three-color scale writes three of each.
            if (colorScale._midCfvo != null)
            {
                this.WriteCfvo(colorScale._midCfvo, false, stream);
            }
            this.WriteCfvo(colorScale._maxCfvo, false, stream);
            Workbook workbook = this.sheetInfo.ExpData.Workbook;
            XlsbColorRecord xlsbColorRecord = new XlsbColorRecord(colorScale.MinColorInfo, workbook, false);
            xlsbColorRecord.WriteRecord(stream);
            if (colorScale._midCfvo != null)
            {
                xlsbColorRecord = new XlsbColorRecord(colorScale.MidColorInfo, workbook, false);
                xlsbColorRecord.WriteRecord(stream);
            }
            xlsbColorRecord = new XlsbColorRecord(colorScale.MaxColorInfo, workbook, false);
            xlsbColorRecord.WriteRecord(stream);
            XlsbRecord xlsbRecord2 = new XlsbRecord(470);
            xlsbRecord2.WriteRecord(stream);
        }

        /// <summary>
        /// The extended form of WriteColorScale. It uses records 1157 and 1158 and passes the
        /// extended flag to every cfvo and color record.
        /// </summary>
        private void WriteColorScale14(FormatCondition fc, System.IO.Stream stream)
        {
            XlsbRecord xlsbRecord = new XlsbRecord(1157);
            xlsbRecord.WriteRecord(stream);
            ColorScale colorScale = fc.ColorScale;
            this.WriteCfvo(colorScale._minCfvo, true, stream);
            if (colorScale._midCfvo != null)
            {
                this.WriteCfvo(colorScale._midCfvo, true, stream);
            }
            this.WriteCfvo(colorScale._maxCfvo, true, stream);
            Workbook workbook = this.sheetInfo.ExpData.Workbook;
            XlsbColorRecord xlsbColorRecord = new XlsbColorRecord(colorScale.MinColorInfo, workbook, true);
            xlsbColorRecord.WriteRecord(stream);
            if (colorScale._midCfvo != null)
            {
                xlsbColorRecord = new XlsbColorRecord(colorScale.MidColorInfo, workbook, true);
                xlsbColorRecord.WriteRecord(stream);
            }
            xlsbColorRecord = new XlsbColorRecord(colorScale.MaxColorInfo, workbook, true);
            xlsbColorRecord.WriteRecord(stream);
            XlsbRecord xlsbRecord2 = new XlsbRecord(1158);
            xlsbRecord2.WriteRecord(stream);
        }

        /// <summary>
        /// The opening type-177 record carries the number of merged areas. Each area then gets its
        /// own record, and a type-178 record closes the section. Callers make sure the list is
        /// non-null and non-empty.
        /// </summary>
        private void WriteMergedCells(System.IO.Stream stream)
        {
            MergedCellsCollection mergeAreaList = this.sheetInfo.Worksheet.Cells.mergeAreaList;
            XlsbRecord xlsbRecord = new XlsbRecord(177, mergeAreaList.Count);
            xlsbRecord.WriteRecord(stream);
            for (int i = 0; i < mergeAreaList.Count; i++)
            {
                CellArea range = mergeAreaList[i];
                XlsbMergedCellRecord xlsbMergedCellRecord = new XlsbMergedCellRecord(range);
                xlsbMergedCellRecord.WriteRecord(stream);
            }
            XlsbRecord xlsbRecord2 = new XlsbRecord(178);
            xlsbRecord2.WriteRecord(stream);
        }

        /// <summary>
        /// Writes column info between records 390 and 391. Runs of adjacent columns with the same
        /// info are merged into one record. When the default column info is exported, it fills
        /// every gap from its own index up to column 16383.
        /// </summary>
        private void WriteColInfos(System.IO.Stream stream)
        {
            ColumnCollection columns = this.sheetInfo.Worksheet.Cells.Columns;
            // Nothing is written when there are no explicit columns and no exported default column
            // info.
            if (columns.Count == 0 && (columns.m_DefColInfo == null || !columns.m_DefColInfo.IsExported))
            {
            }
            else
            {
                XlsbRecord xlsbRecord = new XlsbRecord(390);
                xlsbRecord.WriteRecord(stream);
                // num is the first column the default info may cover. It starts at 16383 and
                // becomes the default column's index when one is exported.
                int num = 16383;
                Column column = columns.m_DefColInfo;
                if (column != null)
                {
                    if (!column.IsExported)
                    {
                        column = null;
                    }
                    else
                    {
                        // A new Column is built from the default info with the sheet's default
                        // width. SetIndex below moves this new object rather than
                        // columns.m_DefColInfo.
                        Column column2 = new Column(column.Index, this.sheetInfo.Worksheet, columns.Width, column);
                        column = column2;
                        num = column2.Index;
                    }
                }
                WorksheetCollection worksheets = this.sheetInfo.ExpData.Workbook.Worksheets;
                DataExpStyles stylesInfo = this.sheetInfo.ExpData.StylesInfo;
                // num2 is the first column not yet covered by any record written so far.
                int num2 = 0;
                for (int i = 0; i < columns.Count; i++)
                {
                    Column columnByIndex = columns.GetColumnByIndex(i);
                    // A gap before the current column is filled with the default info, from the
                    // larger of num2 and num up to the column before. Example: default index 0 and
                    // columns 2, 3 and 7 with 2 and 3 alike. The output is default 0-1, then 2-3,
                    // default 4-6, 7-7, and default 8-16383.
                    if (columnByIndex.Index - num2 != 0 && column != null && columnByIndex.Index > num)
                    {
                        if (num2 < num)
                        {
                            num2 = num;
                        }
                        column.SetIndex(num2);
                        XlsbColInfoRecord xlsbColInfoRecord = new XlsbColInfoRecord();
                        xlsbColInfoRecord.SetColInfo(column, columnByIndex.Index - 1, ColumnHelper.GetFontConst(worksheets), (int)stylesInfo.GetExportedXf(column.XFIndex));
                        xlsbColInfoRecord.WriteRecord(stream);
                    }
                    // Extends the run while the next column's index is consecutive and its info
                    // matches the run's first column. On a mismatch, i is stepped back so the for
                    // loop's i++ lands on that column. num3 counts the extra columns in the run.
                    int num3 = 0;
                    i++;
                    while (i < columns.Count)
                    {
                        Column columnByIndex2 = columns.GetColumnByIndex(i);
                        if (columnByIndex2.Index != columnByIndex.Index + num3 + 1 || !columnByIndex.IsSameInfo(columnByIndex2))
                        {
                            i--;
                            break;
                        }
                        num3++;
                        i++;
                    }
                    XlsbColInfoRecord xlsbColInfoRecord2 = new XlsbColInfoRecord();
                    xlsbColInfoRecord2.SetColInfo(columnByIndex, columnByIndex.Index + num3, ColumnHelper.GetFontConst(worksheets), (int)stylesInfo.GetExportedXf(columnByIndex.XFIndex));
                    xlsbColInfoRecord2.WriteRecord(stream);
                    // The next uncovered column is the one right after the run just written.
                    num2 = columnByIndex.Index + num3 + 1;
                }
                // A trailing default record covers everything after the last explicit column up to
                // 16383. When the last explicit column is 16383, num2 becomes 16384 and no
                // trailing record is written.
                if (column != null && num2 <= 16383)
                {
                    if (num2 < num)
                    {
                        num2 = num;
                    }
                    column.SetIndex(num2);
                    XlsbColInfoRecord xlsbColInfoRecord3 = new XlsbColInfoRecord();
                    xlsbColInfoRecord3.SetColInfo(column, 16383, ColumnHelper.GetFontConst(worksheets), (int)stylesInfo.GetExportedXf(column.XFIndex));
                    xlsbColInfoRecord3.WriteRecord(stream);
                }
                XlsbRecord xlsbRecord2 = new XlsbRecord(391);
                xlsbRecord2.WriteRecord(stream);
            }
        }

        /// <summary>
        /// Writes the cell table between records 145 and 146. It walks the rows and their cells
        /// once through a data wrapper and writes a row record for each row, followed by that row's
        /// cell records.
        /// </summary>
        private void WriteCellTables(System.IO.Stream stream)
        {
            XlsbRecord xlsbRecord = new XlsbRecord(145);
            xlsbRecord.WriteRecord(stream);
            Cells cells = this.sheetInfo.Worksheet.Cells;
            ICellsDataWrapper cellsDataWrapper = null;
            // When light-cells export data exists, the wrapper comes from it. If it returns null
            // for this sheet, or there is no light-cells data, the wrapper reads the worksheet's
            // own cells.
            if (this.sheetInfo.ExpData._lightCellsExpData != null)
            {
                cellsDataWrapper = this.sheetInfo.ExpData._lightCellsExpData.GetDataWrapper(this.sheetInfo.Worksheet);
                if (cellsDataWrapper == null)
                {
                    cellsDataWrapper = new CellsDataWrapperSheet(this.sheetInfo.Worksheet);
                }
            }
            else
            {
                cellsDataWrapper = new CellsDataWrapperSheet(this.sheetInfo.Worksheet);
            }
            DataExpStyles stylesInfo = this.sheetInfo.ExpData.StylesInfo;
            AbstractInterruptMonitor interruptMonitor = this.sheetInfo.Workbook.m_InterruptMonitor;
            // Supplies the column style used for cells whose row has no style of its own.
            ColumnStyleAccessorImmutable columnStyleAccessorImmutable = new ColumnStyleAccessorImmutable(cells, 0, -1);
            for (; ; )
            {
                AbstractRow row = cellsDataWrapper.NextRow();
                // Rows past index 1048575 end the table, as does the end of the data. An interrupt
                // request also stops writing, and record 146 still closes the table.
                if (row == null || row.RowIndex > 1048575)
                {
                    break;
                }
                if (interruptMonitor.CheckInterrupt(200))
                {
                    break;
                }
                int rowXfIndex = Row.GetRowXfIndex(row);
                XlsbRowRecord xlsbRowRecord = new XlsbRowRecord();
                // A row with no cells still gets a row record, with 0 for both column ids, so its
                // style and properties are kept. No cell loop runs for it.
                if (row.Count < 1)
                {
                    xlsbRowRecord.SetRow(row, 0, 0, (int)stylesInfo.GetExportedXf(rowXfIndex));
                    xlsbRowRecord.WriteRecord(stream);
                }
                else
                {
                    xlsbRowRecord.SetRow(row, row.GetIdByPosition(row.GetAdjacentPosition(-1, false)), row.GetIdByPosition(row.GetAdjacentPosition(-1, true)), (int)stylesInfo.GetExportedXf(rowXfIndex));
                    xlsbRowRecord.WriteRecord(stream);
                    // num is the column right after the previous cell in this row and starts at 0.
                    // The first argument to each cell writer is true when all indexes are exported
                    // or the cell does not directly follow the last one. For cells at columns 0, 1
                    // and 4, that argument is false, false, true with the default setting.
                    int num = 0;
                    for (; ; )
                    {
                        CellData nextCell = cellsDataWrapper.NextCell();
                        // Cells with a negative column or a column past 16383 end the row.
                        if (nextCell == null || nextCell.Column < 0 || nextCell.Column > 16383)
                        {
                            break;
                        }
                        if (interruptMonitor.CheckInterrupt(200))
                        {
                            break;
                        }
                        int vm = nextCell.VM;
                        // A non-negative value index is written just before the cell as a 6-byte
                        // record: two fixed bytes, then the index as 4 bytes from offset 2.
                        if (vm > -1)
                        {
                            byte[] array = new byte[]
                            {
                                50,4,0,0,0,0
                            };
                            PalConvertUtil.ToBytes(array, 2, vm);
                            stream.Write(array, 0, 6);
                        }
                        int num2 = nextCell.XfIndex;
                        // A cell without its own style takes the row's style, or the column's
                        // style when the row has none. For example, cell xf -1 with row xf 5 gives
                        // 5, and with row xf -1 it gives the column's xf.
                        if (num2 < 0)
                        {
                            num2 = ((rowXfIndex < 0) ? columnStyleAccessorImmutable.GetColumnXF(nextCell.Column) : rowXfIndex);
                        }
                        object obj = nextCell.Value;
                        RawCellValueType rawCellValueType = nextCell.RawType;
                        if (rawCellValueType == RawCellValueType.Formula)
                        {
                            FormulaCell formulaCell = (FormulaCell)nextCell.Value;
                            // The calc chain is set up once, at the first formula cell met.
                            // Clearing the flag first stops later formula cells from repeating it.
                            if (this.sheetInfo.ExpData.CheckCalcChain)
                            {
                                this.sheetInfo.ExpData.CheckCalcChain = false;
                                this.sheetInfo.ExpData.InitCalcChain(cells.sheet, formulaCell);
                            }
                            // A cell that belongs to a table formula is not written as a formula.
                            // Only the table's header cell adds a table record. Every such cell is
                            // then written as its stored value, because the raw type and value are
                            // replaced below, and this also skips the array and shared formula
                            // step after the switch.
                            if (formulaCell.IsInTableFormula(false))
                            {
                                if (formulaCell.IsTableFormulaHeader)
                                {
                                    BrtTableRecord brtTableRecord = new BrtTableRecord((FormulaCellTable)(object)formulaCell);
                                    brtTableRecord.WriteRecord(stream);
                                }
                                rawCellValueType = formulaCell.RawType;
                                obj = formulaCell.Value;
                            }
                            else
                            {
                                // A dynamic array header is preceded by a 6-byte record carrying
                                // the dynamic array id from the sheets' meta settings, written at
                                // offset 2.
                                if (formulaCell.IsArrayFormulaHeader && ((FormulaCellExp)(object)formulaCell).DynamicArrayFlag != 0)
                                {
                                    byte[] array2 = new byte[]
                                    {
                                        49,4,0,0,0,0
                                    };
                                    PalConvertUtil.ToBytes(array2, 2, this.sheetInfo.Worksheet.Sheets.MetaSettings.GetDynamicArrayId(true));
                                    stream.Write(array2, 0, 6);
                                }
                                XlsbCellFormulaRecord xlsbCellFormulaRecord = new XlsbCellFormulaRecord();
                                xlsbCellFormulaRecord.SetCell(stream, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), formulaCell);
                                xlsbCellFormulaRecord.WriteRecord(stream);
                            }
                        }
                        // A formula cell that is not part of a table keeps the raw type Formula,
                        // which no case matches, so only its formula record is written.
                        switch (rawCellValueType)
                        {
                            case RawCellValueType.Null:
                                XlsbCellBlankRecord.WriteCell(stream, this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2));
                                break;
                            case RawCellValueType.Bool:
                                XlsbCellBoolRecord.WriteCell(stream, this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), (bool)obj);
                                break;
                            case RawCellValueType.String:
                                {
                                    // Plain string cells with a shared-string index are written as
                                    // an index. Otherwise their text is written inline. A string
                                    // reached through a table formula skips this check and its
                                    // value is written as text.
                                    if (nextCell.RawType != RawCellValueType.Formula)
                                    {
                                        RefString refString = (RefString)obj;
                                        if (refString.Index > -1)
                                        {
                                            XlsbCellSSTRecord.WriteCell(stream, this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), ((RefString)nextCell.Value).Index);
                                            break;
                                        }
                                        obj = refString.Value;
                                    }
                                    XlsbCellSSTRecord xlsbCellSSTRecord = new XlsbCellSSTRecord(this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), (string)obj);
                                    xlsbCellSSTRecord.WriteRecord(stream);
                                    break;
                                }
                            case RawCellValueType.Double:
                            case RawCellValueType.RK:
                                XlsbCellNumberRecord.WriteCell(stream, this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), rawCellValueType, obj);
                                break;
                            case RawCellValueType.Error:
                                XlsbCellErrorRecord.WriteCell(stream, this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), (byte)obj);
                                break;
                            // Meta values are written as error cells with the fixed code 15.
                            case RawCellValueType.Meta:
                                XlsbCellErrorRecord.WriteCell(stream, this.NotExportAllColumnIndexes == false || num != nextCell.Column, nextCell.Column, (int)stylesInfo.GetExportedXf(num2), 15);
                                break;
                        }
                        num = nextCell.Column + 1;
                        // After a formula cell, an array formula header adds an array formula
                        // record and a shared formula header adds a shared formula record. Array
                        // takes precedence.
                        if (rawCellValueType == RawCellValueType.Formula)
                        {
                            FormulaCell formulaCell2 = (FormulaCell)nextCell.Value;
                            if (formulaCell2.IsArrayFormulaHeader)
                            {
                                XlsbArrFmlaRecord xlsbArrFmlaRecord = new XlsbArrFmlaRecord((FormulaCellExp)(object)formulaCell2);
                                xlsbArrFmlaRecord.WriteRecord(stream);
                            }
                            else
                            {
                                if (formulaCell2.IsSharedFormulaHeader)
                                {
                                    XlsbShrFmlaRecord xlsbShrFmlaRecord = new XlsbShrFmlaRecord((FormulaCellExp)(object)formulaCell2);
                                    xlsbShrFmlaRecord.WriteRecord(stream);
                                }
                            }
                        }
                    }
                }
            }
            XlsbRecord xlsbRecord2 = new XlsbRecord(146);
            xlsbRecord2.WriteRecord(stream);
        }

        /// <summary>
        /// Writes every worksheet view between records 133 and 134. Each view gets its own record,
        /// then its panes and selections, then a type-138 record.
        /// </summary>
        private void WriteWsViews(System.IO.Stream stream)
        {
            XlsbRecord xlsbRecord = new XlsbRecord(133);
            xlsbRecord.WriteRecord(stream);
            foreach (WorksheetView worksheetView in this.sheetInfo.Worksheet.Views)
            {
                XlsbBeginWsViewRecord xlsbBeginWsViewRecord = new XlsbBeginWsViewRecord();
                xlsbBeginWsViewRecord.SetWorksheet(worksheetView);
                xlsbBeginWsViewRecord.WriteRecord(stream);
                // Panes and selections may be null. Both helpers then write nothing.
                this.WritePanes(worksheetView._Panes, worksheetView.IsPaneFrozen, stream);
                this.WriteSelections(worksheetView._Selections, stream);
                XlsbRecord xlsbRecord2 = new XlsbRecord(138);
                xlsbRecord2.WriteRecord(stream);
            }
            XlsbRecord xlsbRecord3 = new XlsbRecord(134);
            xlsbRecord3.WriteRecord(stream);
        }

        private void WritePanes(PaneCollection panes, bool isFrozen, System.IO.Stream stream)
        {
            if (panes == null)
            {
            }
            else
            {
                XlsbPaneRecord xlsbPaneRecord = new XlsbPaneRecord();
                // The frozen-no-split setting comes from the worksheet's SelectedView, not from
                // the panes' own view. Custom views are given the same value.
                xlsbPaneRecord.SetPane(panes, isFrozen, this.sheetInfo.Worksheet.SelectedView.FrozenNoSplit);
                xlsbPaneRecord.WriteRecord(stream);
            }
        }

        private void WriteSelections(SelectionCollection selections, System.IO.Stream stream)
        {
            if (selections == null)
            {
            }
            else
            {
                // Writes one record per selection, in collection order, with no surrounding
                // records.
                for (int i = 0; i < selections.Count; i++)
                {
                    Selection sel = selections[i];
                    XlsbSelRecord xlsbSelRecord = new XlsbSelRecord();
                    xlsbSelRecord.SetSelection(sel);
                    xlsbSelRecord.WriteRecord(stream);
                }
            }
        }
    }
}
