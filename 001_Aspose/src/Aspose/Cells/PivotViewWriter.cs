/*
 * Writes a workbook's view settings as a nested XML entry for an OdsExportContext. WriteSettings
 * opens the entry, records it in bodyRows, writes the root and its attributes, then calls
 * WriteDocument. WriteDocument descends through WriteConfigurationSet, WriteWorksheets and
 * WriteSheetViewSettings. That last method writes workbook-wide items around a WriteAllSheets
 * block holding one WriteSheetView per worksheet. Every leaf value goes through WriteElement as a
 * named, typed text element. All methods share the writer field, so WriteSettings or WriteDocument
 * must run before any other writing method.
 */
using System.Collections;
using System.Data;
using Aspose.Cells;



namespace Aspose.Cells
{
    internal sealed class PivotViewWriter
    {
        [FieldFlagAttribute]
        private OdsExportContext context;
        [FieldFlagAttribute]
        private Workbook workbook;
        /// <summary>
        /// The current output. It is set by WriteSettings or WriteDocument and used by every other
        /// writing method.
        /// </summary>
        private XmlStreamWriter writer;

        internal PivotViewWriter(OdsExportContext driver)
        {
            context = driver;
            workbook = driver.Workbook;
        }

        internal void WriteSettings(ArrayList bodyRows, ArchiveEntryStream os)
        {
            // The same StringTable entry names the XML entry and is the second argument of the
            // NamedRange added to bodyRows, which ties the caller's list to this entry.
            writer = OdsWorkbookWriter.CreateXmlEntry(StringTable.GetString(-301316022), os, ApplicationInfo.GetName());
            NamedRange item = new NamedRange(StringTable.GetString(-301400620), StringTable.GetString(-301316022));
            bodyRows.Add(item);
            // Order matters: the declaration, the root element, its five attributes (the last one
            // carrying context.OfficeVersion), then the body. WriteFullEndElement closes the root
            // before the flush.
            writer.WriteDeclaration();
            writer.WriteSimpleElement(StringTable.GetString(-301315649));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301333265), null, StringTable.GetString(-301329887));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301329588), null, StringTable.GetString(-301285899));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301315688), null, StringTable.GetString(-301315701));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330134), null, StringTable.GetString(-301330144));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301424990), null, context.OfficeVersion);
            WriteDocument(writer);
            writer.WriteFullEndElement();
            writer.WriteNewLineIfIndented();
            writer.Flush();
        }

        internal void WriteDocument(XmlStreamWriter output)
        {
            // Replaces the writer field so later calls write to output, even when WriteSettings
            // was never called.
            writer = output;
            output.WriteSimpleElement(StringTable.GetString(-301315620));
            WriteConfigurationSet();
            output.WriteFullEndElement();
        }

        private void WriteConfigurationSet()
        {
            writer.WriteSimpleElement(StringTable.GetString(-301315642));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301315688), StringTable.GetString(-301357850), null, StringTable.GetString(-301315807));
            WriteWorksheets();
            writer.WriteFullEndElement();
        }

        internal void WriteWorksheets()
        {
            writer.WriteSimpleElement(StringTable.GetString(-301315831));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301315688), StringTable.GetString(-301357850), null, StringTable.GetString(-301315526));
            WriteSheetViewSettings();
            writer.WriteFullEndElement();
        }

        internal void WriteSheetViewSettings()
        {
            writer.WriteSimpleElement(StringTable.GetString(-301315732));
            WriteElement(StringTable.GetString(-301315775), StringTable.GetString(-301353596), StringTable.GetString(-301314372));
            WriteAllSheets();
            // Workbook-wide items come from the active sheet, picked by ActiveSheetIndex, and are
            // written after the per-sheet block.
            Worksheet worksheet = workbook.Worksheets[workbook.Worksheets.ActiveSheetIndex];
            WriteElement(StringTable.GetString(-301315958), StringTable.GetString(-301353596), worksheet.Name);
            // The type names and the two boolean value strings are looked up once and reused for
            // every flag below.
            string boolType = StringTable.GetString(-301353481);
            string numericType = StringTable.GetString(-301405981);
            string trueValue = StringTable.GetString(-301353507);
            string falseValue = StringTable.GetString(-301353503);
            WriteElement(StringTable.GetString(-301315987), boolType, worksheet.IsPageBreakPreview ? trueValue : falseValue);
            WriteElement(StringTable.GetString(-301315917), boolType, worksheet.DisplayZeros ? trueValue : falseValue);
            WriteElement(StringTable.GetString(-301316071), boolType, worksheet.IsRowColumnHeadersVisible ? trueValue : falseValue);
            WriteElement(StringTable.GetString(-301315246), boolType, worksheet.IsGridlinesVisible ? trueValue : falseValue);
            // An empty gridline colour writes a fixed string. Otherwise the ARGB value is masked
            // with 0xFFFFFF to drop alpha, so 0xFF0000FF is written as 255.
            string gridlineColor = worksheet.GridlineColor.IsEmpty
                ? StringTable.GetString(-301314392)
                : ConversionHelper.FormatInt(worksheet.GridlineColor.ToArgb() & 0xFFFFFF);
            WriteElement(StringTable.GetString(-301315900), StringTable.GetString(-301406001), gridlineColor);
            WriteElement(StringTable.GetString(-301316044), boolType, workbook.Settings.ShowTabs ? trueValue : falseValue);
            WriteElement(StringTable.GetString(-301315877), numericType, ConversionHelper.FormatInt(workbook.Settings.SheetTabBarWidth));
            // Page break preview adds an extra true item plus two items carrying Zoom; otherwise
            // none of the three is written.
            if (worksheet.IsPageBreakPreview)
            {
                WriteElement(StringTable.GetString(-301314407), boolType, trueValue);
                WriteElement(StringTable.GetString(-301315261), numericType, ConversionHelper.FormatInt(worksheet.Zoom));
                WriteElement(StringTable.GetString(-301315508), numericType, ConversionHelper.FormatInt(worksheet.Zoom));
            }
            // The outline item is written only when outlines are hidden, and then always as false.
            if (!worksheet.IsOutlineShown)
            {
                WriteElement(StringTable.GetString(-301316089), boolType, falseValue);
            }
            writer.WriteFullEndElement();
        }

        internal void WriteAllSheets()
        {
            writer.WriteSimpleElement(StringTable.GetString(-301314420));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301315688), StringTable.GetString(-301357850), null, StringTable.GetString(-301314335));
            foreach (Worksheet item in workbook.Worksheets)
            {
                WriteSheetView(item);
            }
            writer.WriteFullEndElement();
        }

        internal void WriteSheetView(Worksheet worksheet)
        {
            writer.WriteSimpleElement(StringTable.GetString(-301315732));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301315688), StringTable.GetString(-301357850), null, worksheet.Name);
            string numericType = StringTable.GetString(-301405981);
            string shortType = StringTable.GetString(-301406167);
            string activeCell = worksheet.ActiveCell;
            // When ActiveCell differs from a fixed StringTable value, the cell name is split into
            // row and column indices, and the column is written first.
            if (activeCell != StringTable.GetString(-301352294))
            {
                int row;
                int column;
                CellsHelper.CellNameToIndex(activeCell, out row, out column);
                WriteElement(StringTable.GetString(-301315148), numericType, ConversionHelper.FormatInt(column));
                WriteElement(StringTable.GetString(-301315170), numericType, ConversionHelper.FormatInt(row));
            }
            PaneCollection panes = worksheet.GetPanes();
            if (panes != null)
            {
                // Split mode is 1 for a split pane and 2 for a frozen one. It is written on
                // whichever axis has a split, and the other axis gets a fixed value.
                short splitMode = 1;
                if (worksheet.IsPaneFrozen())
                {
                    splitMode = 2;
                }
                // A split row of 0 is checked first, so when both split row and split column are
                // 0, this column-only branch is taken.
                if (panes.GetSplitRow() == 0)
                {
                    WriteElement(StringTable.GetString(-301315458), shortType, ConversionHelper.FormatShort(splitMode));
                    WriteElement(StringTable.GetString(-301315484), shortType, StringTable.GetString(-301355666));
                    // A frozen pane uses the left column index. Otherwise the split column times 4
                    // over 60 is rounded half up: 1000 gives 66.67 + 0.5, truncated to 67.
                    string horizontalPosition = worksheet.IsPaneFrozen()
                        ? ConversionHelper.FormatInt(panes.GetLeftColumn())
                        : ConversionHelper.FormatInt((int)(panes.GetSplitColumn() * 4 / 60f + 0.5));
                    WriteElement(StringTable.GetString(-301315095), numericType, horizontalPosition);
                    WriteElement(StringTable.GetString(-301315125), numericType, StringTable.GetString(-301355666));
                    // In this branch only active pane values 1 and 3 write an item; other values
                    // write nothing.
                    switch (panes.GetActivePane())
                    {
                        case 1:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301262335));
                            break;
                        case 3:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301377800));
                            break;
                    }
                }
                else if (panes.GetSplitColumn() == 0)
                {
                    WriteElement(StringTable.GetString(-301315458), shortType, StringTable.GetString(-301355666));
                    WriteElement(StringTable.GetString(-301315484), shortType, ConversionHelper.FormatShort(splitMode));
                    WriteElement(StringTable.GetString(-301315095), numericType, StringTable.GetString(-301355666));
                    // The row-only split mirrors the column case: a frozen pane uses GetTopRow,
                    // otherwise the split row is scaled by 4/60 and rounded.
                    string verticalPosition = worksheet.IsPaneFrozen()
                        ? ConversionHelper.FormatInt(panes.GetTopRow())
                        : ConversionHelper.FormatInt((int)(panes.GetSplitRow() * 4 / 60f + 0.5));
                    WriteElement(StringTable.GetString(-301315125), numericType, verticalPosition);
                    // Here active pane values 2 and 3 write an item, and other values write none.
                    switch (panes.GetActivePane())
                    {
                        case 2:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301377800));
                            break;
                        case 3:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301355666));
                            break;
                    }
                }
                else
                {
                    WriteElement(StringTable.GetString(-301315458), shortType, ConversionHelper.FormatShort(splitMode));
                    WriteElement(StringTable.GetString(-301315484), shortType, ConversionHelper.FormatShort(splitMode));
                    // With both splits, a frozen pane takes the left column and top row. Otherwise
                    // both split sizes are scaled by 4/60 and rounded.
                    if (worksheet.IsPaneFrozen())
                    {
                        WriteElement(StringTable.GetString(-301315095), numericType, ConversionHelper.FormatInt(panes.GetLeftColumn()));
                        WriteElement(StringTable.GetString(-301315125), numericType, ConversionHelper.FormatInt(panes.GetTopRow()));
                    }
                    else
                    {
                        WriteElement(StringTable.GetString(-301315095), numericType, ConversionHelper.FormatInt((int)(panes.GetSplitColumn() * 4 / 60f + 0.5)));
                        WriteElement(StringTable.GetString(-301315125), numericType, ConversionHelper.FormatInt((int)(panes.GetSplitRow() * 4 / 60f + 0.5)));
                    }
                    // All four active pane values, 0 to 3, map to an item; any other value writes
                    // none.
                    switch (panes.GetActivePane())
                    {
                        case 0:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301262335));
                            break;
                        case 1:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301362082));
                            break;
                        case 2:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301377800));
                            break;
                        case 3:
                            WriteElement(StringTable.GetString(-301315200), shortType, StringTable.GetString(-301355666));
                            break;
                    }
                }
                WriteElement(StringTable.GetString(-301315273), numericType, ConversionHelper.FormatInt(worksheet.FirstVisibleColumn));
                WriteElement(StringTable.GetString(-301315320), numericType, ConversionHelper.FormatInt(worksheet.FirstVisibleRow));
                // A frozen pane reports the second pane start as the first visible position plus
                // the split count, so FirstVisibleRow 10 with split row 3 gives 13. A split pane
                // uses GetLeftColumn and GetTopRow directly.
                if (worksheet.IsPaneFrozen())
                {
                    WriteElement(StringTable.GetString(-301315292), numericType, ConversionHelper.FormatInt(worksheet.FirstVisibleColumn + panes.GetSplitColumn()));
                    WriteElement(StringTable.GetString(-301315202), numericType, ConversionHelper.FormatInt(worksheet.FirstVisibleRow + panes.GetSplitRow()));
                }
                else
                {
                    WriteElement(StringTable.GetString(-301315292), numericType, ConversionHelper.FormatInt(panes.GetLeftColumn()));
                    WriteElement(StringTable.GetString(-301315202), numericType, ConversionHelper.FormatInt(panes.GetTopRow()));
                }
            }
            else
            {
                // Without panes, the first item takes FirstVisibleColumn and the fourth takes
                // FirstVisibleRow, while the second and third get a fixed StringTable value.
                WriteElement(StringTable.GetString(-301315273), numericType, ConversionHelper.FormatInt(worksheet.FirstVisibleColumn));
                WriteElement(StringTable.GetString(-301315320), numericType, StringTable.GetString(-301355666));
                WriteElement(StringTable.GetString(-301315292), numericType, StringTable.GetString(-301355666));
                WriteElement(StringTable.GetString(-301315202), numericType, ConversionHelper.FormatInt(worksheet.FirstVisibleRow));
            }
            // Closing items for every sheet: a fixed value, Zoom written twice under two names,
            // and the gridline flag.
            WriteElement(StringTable.GetString(-301315231), shortType, StringTable.GetString(-301355666));
            WriteElement(StringTable.GetString(-301315261), numericType, ConversionHelper.FormatInt(worksheet.Zoom));
            WriteElement(StringTable.GetString(-301315508), numericType, ConversionHelper.FormatInt(worksheet.Zoom));
            WriteElement(StringTable.GetString(-301315246), StringTable.GetString(-301353481), worksheet.IsGridlinesVisible ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503));
            writer.WriteFullEndElement();
        }

        [BoolFlagAttribute(true)]
        internal void WriteElement(string name, string type, string value)
        {
            // Each item is one element with name and type attributes and the value as text, closed
            // with a full end tag.
            writer.WriteSimpleElement(StringTable.GetString(-301314340));
            writer.WriteQualifiedAttribute(StringTable.GetString(-301315688), StringTable.GetString(-301357850), null, name);
            writer.WriteQualifiedAttribute(StringTable.GetString(-301315688), StringTable.GetString(-301357884), null, type);
            writer.WriteText(value);
            writer.WriteFullEndElement();
        }
    }
}
