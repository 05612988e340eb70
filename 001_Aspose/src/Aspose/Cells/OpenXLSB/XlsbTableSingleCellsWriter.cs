/*
 * Writes a worksheet's single-cell mappings to an XLSB part. Each SingleXmlCell is framed as a
 * table with one column: the list record, a column block counted as 1, the column record and its
 * XML property. The end records then follow, innermost first. The whole sequence sits inside
 * single-cells begin and end records, and the reader loops until that end record.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbTableSingleCellsWriter : XlsbEntryWriter
    {
        private TableSingleCellCollection singleCells;

        internal XlsbTableSingleCellsWriter(TableSingleCellCollection singleCells)
        {
            this.singleCells = singleCells;
        }

        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(this.EntryName, stream);

            //whole table.
            XlsbRecord.WriteHeaderRecord(XlsbTable.XlsbRtBeginSinglCells, stream);
            foreach (SingleXmlCell singleCell in singleCells)
            {
                XlsbRecord brtBeginList = new XlsbBrtBeginListRecord(singleCell);
                brtBeginList.WriteRecord(stream);
                // One column per cell; the count is written in a 4-byte field.
                XlsbRecord.WriteBeginCountRecord(XlsbTable.XlsbRtBeginListCols, 1, 4, stream);

                //begin cols.
                brtBeginList= new XlsbBrtBeginListColRecord(singleCell);
                brtBeginList.WriteRecord(stream);
                //xml cell property
                brtBeginList = new BrtBeginListXmlCPrRecord(singleCell.XmlCellProperty.XmlProperty);
                brtBeginList.WriteRecord(stream);


                XlsbRecord.WriteHeaderRecord(XlsbTable.XlsbBrtEndListXmlCPr, stream);

                XlsbRecord.WriteHeaderRecord(XlsbTable.XlsbRtEndListCol, stream);

                XlsbRecord.WriteHeaderRecord(XlsbTable.XlsbRtTABLECOLUMNs_END, stream);

                XlsbRecord.WriteHeaderRecord(XlsbTable.XlsbRtTableEnd, stream);


            }

            //end xlSingleCells
            XlsbRecord.WriteHeaderRecord(XlsbTable.XlsbRtEndSinglCells, stream);
        }

    }
}
