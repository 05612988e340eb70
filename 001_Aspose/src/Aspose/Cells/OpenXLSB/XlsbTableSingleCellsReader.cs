/*
 * Reads a worksheet's single-cell XML mappings, each stored as a one-column table. The begin-list
 * record creates a SingleXmlCell, adds it to the sheet and makes it the current cell. The column
 * and XML property records that follow write into that current cell, and whichever arrives first
 * creates its XmlCellProperty. Other records are skipped by size until the end record.
 */
using System;
using Aspose.Cells.Utility;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbTableSingleCellsReader
    {
        #region Properties
        private int id;
        private byte[] recordData;
        private int length;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.XlsbBinaryReader reader;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Worksheet sheet;
        /// <summary>
        /// The cell created by the latest begin-list record; the later records in the same group
        /// change it.
        /// </summary>
        private SingleXmlCell singleXmlCell = null;
        #endregion

        internal XlsbTableSingleCellsReader(Aspose.Cells.Worksheet sheet)
        {
            this.sheet = sheet;
        }

        internal void Read(XlsbBinaryReader reader)
        {
            this.reader = reader;

            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case (int)Record.XlsbTable.XlsbRtTable:
                        ReadBrtBeginList();
                        break;

                    case (int)Record.XlsbTable.XlsbBrtBeginListCol:
                        ReadBrtBeginListCol();
                        break;

                    case (int)Record.XlsbTable.XlsbBrtBeginListXmlCPr:
                        ReadBrtBeginListXmlCPr();
                        break;

                    // End singlescell
                    case (int)Record.XlsbTable.XlsbRtEndSinglCells:
                        return;

                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;


                }
            }

        }

        private void ReadBrtBeginListCol()
        {
            recordData = reader.ReadRecordData();
            // Either this record or the XML property record may come first, so both create the
            // property object when it is absent.
            if (singleXmlCell.XmlCellProperty == null)
                singleXmlCell.XmlCellProperty = new XmlCellProperty();

            XmlCellProperty xmlCellProperty = singleXmlCell.XmlCellProperty;
            // The id is at offset 0; the unique name string starts at offset 24.
            int pos = 0;
            xmlCellProperty.Id = BitConverter.ToInt32(recordData, pos);
            pos += 24;
            xmlCellProperty.UniqueName = XlsbHelper.ReadString(recordData, pos);
        }

        private void ReadBrtBeginList()
        {
            recordData = reader.ReadRecordData();

            //Set the cell area.
            singleXmlCell = new SingleXmlCell(sheet);
            sheet.TableSingleCells.Add(singleXmlCell);

            int pos=0;

            // Offsets step from 0 to 16 past the 16-byte reference, from 16 to 20 past the unused
            // field, and from 20 to 60 after the id, where the connection id is read.
            singleXmlCell.Area = XlsbHelper.ReadRef(recordData, pos);
            pos += 16;

            // unused (4 bytes): An unsigned integer. MUST be ignored.
            pos += 4;

            // idList (4 bytes): An unsigned integer that specifies the unique ID for the Simple XML Table.
            singleXmlCell.SetInternalId(BitConverter.ToInt32(recordData, pos));
            pos += 40;

            singleXmlCell.ConnectionId = BitConverter.ToInt32(recordData, pos);

        }

        private void ReadBrtBeginListXmlCPr()
        {
            recordData = reader.ReadRecordData();
            //Add xmlcellproperty.
            if (singleXmlCell.XmlCellProperty == null)
                singleXmlCell.XmlCellProperty = new XmlCellProperty();

            // Uses the table reader's static parser, so single cells and table columns share one
            // byte layout.
            singleXmlCell.XmlCellProperty.XmlProperty = XlsbTableReader.ReadBrtBeginListXmlCPr(recordData);
        }


    }
}
