/*
 * Serializes one SupbookData as an external-link entry in the zip stream, in the record order that
 * XlsbExternLinkReader consumes: the supbook start, optional sheet names, one block per external
 * name, one cached table per sheet, then the end-external-link record. Cell values come from the
 * linked workbook's cells, filtered by a per-sheet CellAreaCollector, when a workbook is attached.
 * Otherwise they come from the cached ExternalSheetDataSet values.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
using System.IO;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Summary description for XlsbExternLinkWriter.
	/// </summary>
	internal class XlsbExternLinkWriter: XlsbEntryWriter
	{
		private SupbookData supBook = null;
        /// <summary>
        /// Indexed by sheet position, and only read when LinkedWorkbook is set. A null or empty
        /// entry means no cells are written for that sheet.
        /// </summary>
        private CellAreaCollector[] mCacs = null;

        internal XlsbExternLinkWriter(SupbookData supBook, CellAreaCollector[] cacs) : base()
        {
            this.supBook = supBook;
            this.mCacs = cacs;
        }

        /// <summary>
        /// InitEntry must run first so that the records land inside the entry named EntryName.
        /// </summary>
        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(EntryName, stream);
            XlsbBeginSupBookRecord beginSupBookRecord = new XlsbBeginSupBookRecord();
            beginSupBookRecord.SetSupBook(supBook);
            beginSupBookRecord.WriteRecord(stream);
            // WriteExternTable takes its sheet count from this same list, so without sheet names
            // no tables are written either.
            if(supBook.SheetNamesList != null)
            {
                XlsbSupTabsRecord supTabsRecord = new XlsbSupTabsRecord(supBook);
                supTabsRecord.WriteRecord(stream);
            }
            WriteSupName(stream); 
            WriteExternTable(stream);
            XlsbRecord endExternalLink = new XlsbRecord(XlsbRecordId.BIFF12_END_EXTERNAL_LINK);
            endExternalLink.WriteRecord(stream);
        }

        /// <summary>
        /// Each name becomes start, optional formula, bits and end records. The formula record is
        /// written only when AdditionalData is set, and the bits layout depends on the supbook
        /// passed alongside.
        /// </summary>
        private void WriteSupName(Stream stream)
        {
            ArrayList names = supBook.ExternNameList;
            if (names.Count == 0) return;

            for(int i=0;i<names.Count;i++)
            {
                ExternName name = ((ExternName)names[i]);
                XlsbSupNameStartRecord startRecord = new XlsbSupNameStartRecord(name);
                startRecord.WriteRecord(stream);
                if (name.AdditionalData != null)
                {
                    XlsbSupNameFmlaRecord fmlaRecord = new XlsbSupNameFmlaRecord(name);
                    fmlaRecord.WriteRecord(stream);
                }
                XlsbSupNameBitsRecord supNameBits = new XlsbSupNameBitsRecord(supBook, name);
                supNameBits.WriteRecord(stream);
                XlsbRecord supNameEnd = new XlsbRecord(XlsbRecordId.BIFF12_ENDSUPNAME);
                supNameEnd.WriteRecord(stream);
            }            
        }

        /// <summary>
        /// Returns without writing when there is neither a linked workbook nor any cached data set,
        /// or when a workbook is linked but no area collectors were given. The same index i
        /// addresses mCacs, Worksheets and the data set list.
        /// </summary>
        private void WriteExternTable(Stream stream)
        {
            ArrayList externalDataSets = supBook.GetDataSets();
            if (supBook.LinkedWorkbook == null && (externalDataSets == null || externalDataSets.Count < 1))
            {
                return;
            }
            else if (supBook.LinkedWorkbook != null && null == this.mCacs)
            {
                return;
            }

            int sheetCount = supBook.SheetNamesList == null ? 0 : supBook.SheetNamesList.Length;
            for (int i = 0; i < sheetCount; i++)
            {
                bool refreshError = false;
                CellDataEnumerator cdEnum = null;
                if (supBook.LinkedWorkbook != null)
                {
                    if (this.mCacs[i] == null || this.mCacs[i].IsEmpty == true) continue;
                    Worksheet sheet = supBook.LinkedWorkbook.Worksheets[i];
                    // Sheets that are not plain worksheets are skipped entirely, so they get no
                    // start or end record.
                    if (sheet.Type != SheetType.Worksheet) continue;
                    cdEnum = new CellDataEnumeratorLinked(this.mCacs[i], sheet.Cells, true);
                }
                else if (i < externalDataSets.Count)
                {
                    ExternalSheetDataSet dataSet = (ExternalSheetDataSet)externalDataSets[i];
                    if (dataSet == null)
                    {
                        continue;
                    }
                    // A data set without data still gets an empty start/end pair, so its
                    // refresh-error flag is kept. Sheets at or beyond the data-set count get an
                    // empty pair with the flag false.
                    if (dataSet.HasData)
                    {
                        cdEnum = new CellDataEnumeratorDataSet(dataSet, true);
                    }
                    refreshError = dataSet._refreshError;
                }
                XlsbExternTableStartRecord externTableRecord = new XlsbExternTableStartRecord(i, refreshError);
                externTableRecord.WriteRecord(stream);
                if (cdEnum != null)
                {
                    // A row record is emitted whenever the row index changes, and -1 forces one
                    // before the first cell. Cells (2,0), (2,3), (5,1) give row 2, two cells, row
                    // 5, one cell.
                    int currentRow = -1;
                    while (cdEnum.MoveNext())
                    {
                        if (cdEnum.CurrentRowIndex != currentRow)
                        {
                            currentRow = cdEnum.CurrentRowIndex;
                            XlsbRecord rowRecord = new XlsbRecord(XlsbRecordId.BIFF12_EXTERNROW, currentRow);
                            rowRecord.WriteRecord(stream);
                        }
                        WriteExternalCell(cdEnum.CurrentCellData, stream);
                    }
                }
                XlsbRecord endRecord = new XlsbRecord(XlsbRecordId.BIFF12_ENDEXTERNTABLE);
                endRecord.WriteRecord(stream);
            }
        }

        /// <summary>
        /// RK values are held as int and widened to double, so they are stored as real records, and
        /// meta strings become string records. Raw types not listed write nothing, so those cells
        /// are dropped.
        /// </summary>
        private void WriteExternalCell(CellData cell, Stream stream)
        {
            switch (cell.RawType)
            {
                case RawCellValueType.Double:
                    XlsbExternCellRealRecord dRecord = new XlsbExternCellRealRecord();
                    dRecord.SetExternCell(cell.Column, (double)cell.Value);
                    dRecord.WriteRecord(stream);
                    break;
                case RawCellValueType.RK:
                    XlsbExternCellRealRecord iRecord = new XlsbExternCellRealRecord();
                    double d = (int)cell.Value;
                    iRecord.SetExternCell(cell.Column, d);
                    iRecord.WriteRecord(stream);                    
                    break;
                case RawCellValueType.Bool:
                    XlsbExternCellBoolRecord bRecord = new XlsbExternCellBoolRecord();
                    bRecord.SetExternCell(cell.Column, (bool)cell.Value);
                    bRecord.WriteRecord(stream);
                    break;
                case RawCellValueType.Error:
                    XlsbExternCellErrorRecord eRecord = new XlsbExternCellErrorRecord();
                    eRecord.SetExternCell(cell.Column,(byte)cell.Value);
                    eRecord.WriteRecord(stream);
                    break;
                case RawCellValueType.Meta:
                    XlsbExternCellStringRecord smRecord = new XlsbExternCellStringRecord();
                    smRecord.SetExternCell(cell.Column,cell.GetMetaString());
                    smRecord.WriteRecord(stream);
                    break;
                case RawCellValueType.String:
                    XlsbExternCellStringRecord sRecord = new XlsbExternCellStringRecord();
                    sRecord.SetExternCell(cell.Column, (string)cell.Value);
                    sRecord.WriteRecord(stream);
                    break;
            }
        }
    }
}
