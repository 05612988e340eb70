/*
 * Loads one query table definition from a binary workbook record stream. Read dispatches on each
 * record id until it meets id 448. A 3072 record is held until the next 447 record creates a
 * QueryTable, which then takes ownership of it. The 447 record attaches that table to its
 * ListObject parent or to the sheet. Later 449, 457 and 453 records fill in the same table, so
 * they rely on a 447 record having come first, and other ids are skipped by their size.
 */
using System;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Tables;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbQueryTableReader
    {
        /// <summary>
        /// Chooses where a new query table goes: a ListObject parent takes it as its source, and
        /// any other parent leaves it in the sheet's query table list.
        /// </summary>
        [CXXRawPointerMember] private object Parent;

        [CXXRawPointerMember] private XlsbReader xlsbReader;

        [CXXRawPointerMember] private XlsbBinaryReader reader;

        [CXXRawPointerMember] private Worksheet sheet;

        private int id;

        private byte[] recordData;

        private int length;

        private XlsbRecord keepRecord3072;

        private QueryTable queryTable;

        internal XlsbQueryTableReader(XlsbReader reader, object parent)
        {
            this.Parent = parent;
            this.xlsbReader = reader;
        }

        /// <summary>
        /// The reader must be positioned on a record id when this is called, because each pass
        /// reads an id before anything else.
        /// </summary>
        internal void Read(DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader)
        {
            this.reader = binaryReader;
            this.sheet = sheetInfo.Worksheet;
            while (true)
            {
                this.id = this.reader.ReadRecordId();
                switch (this.id)
                {
                    // Unlike the default case, no size is read for this id; Seek(1) is called and
                    // the loop ends.
                    case 448:
                        this.reader.Seek(1);
                        return;
                    // This record is kept rather than applied because the query table may not
                    // exist yet. A later 3072 record replaces an earlier one that has not been
                    // claimed.
                    case 3072:
                        this.recordData = this.reader.ReadRecordData();
                        this.keepRecord3072 = new XlsbRecord(this.id);
                        this.keepRecord3072.data = this.recordData;
                        continue;
                    case 447:
                        this.ReadQueryTable();
                        continue;
                    case 449:
                        this.ReadQSIR();
                        continue;
                    case 457:
                        this.ReadQSIF();
                        continue;
                    case 453:
                        this.ReadDeletedName();
                        continue;
                    default:
                        this.length = this.reader.ReadRecordSize();
                        this.reader.Seek(this.length);
                        continue;
                }
            }
        }

        /// <summary>
        /// Copies the held record into a new one owned by the query table and then clears the
        /// field, so one kept record reaches only the next table created.
        /// </summary>
        private void SetKeepXlsbData()
        {
            if (this.keepRecord3072 != null)
            {
                this.queryTable.keepRecord3072 = new XlsbRecord(0);
                this.queryTable.keepRecord3072.Copy(this.keepRecord3072);
                this.keepRecord3072 = null;
            }
        }

        private void ReadQueryTable()
        {
            this.recordData = this.reader.ReadRecordData();
            this.queryTable = new QueryTable(this.Parent);
            // Runs right after the table is created, so a 3072 record read earlier attaches to
            // this table.
            this.SetKeepXlsbData();
            if (this.Parent is ListObject)
            {
                ((ListObject)this.Parent).m_Source = this.queryTable;
            }
            else
            {
                this.sheet.InitQueryTables().Add(this.queryTable);
            }

            // Layout: a 4-byte options field at 0, a 2-byte auto format id at 4, a 4-byte
            // connection id at 6 and the name from 10; BitConverter uses the machine's byte order.
            var offset = 0;
            this.queryTable._Options = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            this.queryTable._AutoFormatId = BitConverter.ToInt16(this.recordData, offset);
            offset += 2;
            this.queryTable._ConnectionId = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            this.queryTable._Name = XlsbHelper.ReadString(this.recordData, offset);
        }

        /// <summary>
        /// Writes into the table from the most recent 447 record; the fields occupy bytes 0, 2, 6
        /// and 8, which is 10 bytes in all.
        /// </summary>
        private void ReadQSIR()
        {
            this.recordData = this.reader.ReadRecordData();
            var offset = 0;
            this.queryTable._QSIROptions = BitConverter.ToInt16(this.recordData, offset);
            offset += 2;
            this.queryTable._NextId = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            this.queryTable._CcolExtraLeft = BitConverter.ToInt16(this.recordData, offset);
            offset += 2;
            this.queryTable._CcolExtraRight = BitConverter.ToInt16(this.recordData, offset);
            offset += 2;
        }

        private void ReadQSIF()
        {
            this.recordData = this.reader.ReadRecordData();
            var offset = 0;
            // The field is added to the list before its values are read, so the list keeps the
            // order in which the records appear.
            var field = new QueryTableField();
            this.queryTable.QueryTableFields.Add(field);
            field.Options = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            field._Id = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            field._TableColumnId = BitConverter.ToInt32(this.recordData, offset);
            offset += 4;
            // The name is read from offset 12 only when bit 0x10 of Options is set: Options 0x11
            // reads a name, and 0x01 leaves it unset.
            if ((field.Options & 16) != 0) field._Name = XlsbHelper.ReadString(this.recordData, offset);
        }

        /// <summary>
        /// A deleted field record carries only a name, starting at offset 0, and is stored in a
        /// separate list from the live fields.
        /// </summary>
        private void ReadDeletedName()
        {
            this.recordData = this.reader.ReadRecordData();
            var offset = 0;
            var field = new QueryTableField();
            this.queryTable.QueryTableDeletedFields.Add(field);
            field._Name = XlsbHelper.ReadString(this.recordData, offset);
        }
    }
}
