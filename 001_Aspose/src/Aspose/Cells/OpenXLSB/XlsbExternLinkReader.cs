/*
 * Parses the binary records of one external-link part into the SupbookData given to the
 * constructor. Read loops over record ids and hands the supbook header, the sheet-name list, each
 * external name and each cached sheet table to its own reader. Unknown records are skipped by
 * their size. The name and table readers keep consuming child records until their matching end
 * record. All readers share the reader, id, length and recordData fields, so each record read
 * overwrites recordData, and ReadBSupBook must run before any name so that the supbook Type is set
 * when name bits are decoded.
 */
using Aspose.Cells.Helper;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Internal.Porting;
using System;
using System.Text;
using System.Collections;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
	/// Summary description for XlsbExternLinkReader.
	/// </summary>
	internal class XlsbExternLinkReader
	{
        private SupbookData m_supData;
        private XlsbBinaryReader reader;
		private XlsbReader xlsbReader;
        private int id;
        private int length;
        /// <summary>
        /// Scratch buffer for the current record's data; every reader overwrites it, so no value in
        /// it survives past the reader that loaded it.
        /// </summary>
        private byte[] recordData;
        /// <summary>
        /// Maps relationship id strings to DataRelationship entries; may be null, and then
        /// ReadBSupBook records a placeholder path instead of a resolved target.
        /// </summary>
        private System.Collections.Hashtable relationsMap;
		internal XlsbExternLinkReader(XlsbReader xlsbReader, SupbookData supData)
		{
			this.xlsbReader = xlsbReader;
            m_supData = supData;
		}

        /// <summary>
        /// The binary reader must sit at a record id. The loop ends on the end-external-link
        /// record, or when ReadExternTable reports the zero-id, zero-size marker; any other record
        /// keeps it going.
        /// </summary>
        internal void Read(XlsbBinaryReader binaryReader, Hashtable relationsMap)
        {
            this.reader = binaryReader;
            this.relationsMap = relationsMap;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case XlsbRecordId.BIFF12_END_EXTERNAL_LINK:
                        return;
                    case XlsbRecordId.BIFF12_STARTSUPBOOK:
                        ReadBSupBook();
                        break;
                    case XlsbRecordId.BIFF12_STARTSUPTABS:
                        ReadTabs();
                        break;
                    case XlsbRecordId.BIFF12_STARTSUPNAME:
                        ReadExternName();
                        break;
                    case XlsbRecordId.BIFF12_STARTEXTERNTABLE:
                        // A true result means the table reader hit a record with id 0 and size 0,
                        // which ends the whole part, not just the table.
                        if (ReadExternTable())
                        {
                            return;
                        }
                        break;  
                    default:
                        // Reading the size and seeking past the body keeps the stream on the next
                        // record id, so records this reader does not know are dropped safely.
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// The first record holds the name as a length-prefixed UTF-16 string. The ExternName is
        /// added to the list at once, and the later formula and bits records fill it in place.
        /// </summary>
        private void ReadExternName()
        {
            recordData = reader.ReadRecordData();
            ExternName name = new ExternName(m_supData);
            name.Name = XlsbHelper.ReadString(recordData, 0);
            m_supData.ExternNameList.Add(name);
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case XlsbRecordId.BIFF12_ENDSUPNAME:
                        // The end record carries no data, so only its one-byte size field is
                        // skipped instead of reading it with ReadRecordSize.
                        reader.Seek(1);
                        return;
                    case XlsbRecordId.BIFF12_SUPNAMEFMLA:
                        recordData = reader.ReadRecordData();
                        int len = recordData.Length;
                        // Formula data of 4 bytes or fewer is dropped. Longer data is copied whole
                        // from offset 0, first bytes included, so the writer can emit it
                        // unchanged.
                        if(len > 4)
                        {
                            name.AdditionalData = new byte[len];
                            int index = 0;
                            Array.Copy(recordData,index,name.AdditionalData , 0 , len);
                        }
                        break;
                    case XlsbRecordId.BIFF12_SUPNAMEBIT:
                        recordData = reader.ReadRecordData();
                        // The bits record is decoded by supbook type. OLE keeps the low five bits
                        // of the first UInt16 (0x3F becomes 0x1F) plus the int at offset 2.
                        // External keeps only bit 0 of the first byte and treats the int at offset
                        // 2 as a sheet index. Any other type keeps the full UInt16 and the int.
                        if(m_supData.Type == SupbookType.OLELink)
                        {
                            name.Grbit = (ushort)(BitConverter.ToUInt16(recordData, 0) & 0x001F);
                            name.ReServed = BitConverter.ToInt32(recordData, 2);
                        }
                        else if(m_supData.Type == SupbookType.External)
                        {
                            name.Grbit = (ushort)(recordData[0] & 1);
                            name.SheetIndex = BitConverter.ToInt32(recordData, 2);
                        }
                        else
                        {
                            name.Grbit = BitConverter.ToUInt16(recordData, 0);
                            name.ReServed = BitConverter.ToInt32(recordData, 2);
                        }
                        break;  
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// The start record gives the sheet index (int at 0) and the refresh-error flag (bit 0 of
        /// byte 4), and the data set is fetched from the supbook by that index. Each row record
        /// switches the current row, and the cell records that follow are added to it.
        /// </summary>
        private bool ReadExternTable()
        {
            recordData = reader.ReadRecordData();
            int sheetIndex = BitConverter.ToInt32(recordData, 0);           
            bool refreshError = ((recordData[4] & 1) != 0);
            ExternalSheetDataSet dataSet = m_supData.GetDataSet(sheetIndex);
            dataSet._refreshError = refreshError;
            ExternalRow row = null;
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case XlsbRecordId.BIFF12_ENDEXTERNTABLE:
                        reader.Seek(1);
                        return false;
                    case XlsbRecordId.BIFF12_EXTERNROW:
                        recordData = reader.ReadRecordData();
                        int rowIndex = BitConverter.ToInt32(recordData, 0);
                        row = dataSet.GetRow(rowIndex);
                        break;
                    case XlsbRecordId.BIFF12_EXTERNCELLBLANK:
                        ReadExternCellBlank(row);
                        break;
                    case XlsbRecordId.BIFF12_EXTERCELLREAL:
                        ReadExternCellReal(row);
                        break;
                    case XlsbRecordId.BIFF12_EXTERNCELLBOOL:
                        ReadExternCellBool(row);
                        break;
                    case XlsbRecordId.BIFF12_EXTERNCELLERROR:
                        ReadExternCellError(row);
                        break;
                    case XlsbRecordId.BIFF12_EXTERNCELLSTRING:
                        ReadExternCellString(row);
                        break;  
                    default:
                        length = reader.ReadRecordSize();
                        // An id of 0 with a size of 0 is taken as the end of the data; returning
                        // true makes Read stop as well.
                        if (id == 0 && length == 0)
                        {
                            return true;
                        }
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Every extern cell record starts with a 4-byte column index, and any value follows at
        /// offset 4.
        /// </summary>
        private void ReadExternCellBlank(ExternalRow row)
        {
            recordData = reader.ReadRecordData();
            int colIndex = BitConverter.ToInt32(recordData, 0);
            row.Add(colIndex, ExternalCellValueType.Blank, null);
        }

        private void ReadExternCellReal(ExternalRow row)
        {
            recordData = reader.ReadRecordData();
            int colIndex = BitConverter.ToInt32(recordData, 0);
            double value = BitConverter.ToDouble(recordData, 4);
            row.Add(colIndex, ExternalCellValueType.Number, value);
        }

        private void ReadExternCellBool(ExternalRow row)
        {
            recordData = reader.ReadRecordData();
            int colIndex = BitConverter.ToInt32(recordData, 0);
            // Only a byte equal to 1 gives true; any other value, including 2, gives false.
            bool value = recordData[4] == 1;
            row.Add(colIndex, ExternalCellValueType.Bool, value);
        }

        private void ReadExternCellError(ExternalRow row)
        {
            recordData = reader.ReadRecordData();
            int colIndex = BitConverter.ToInt32(recordData, 0);
            byte value = recordData[4];
            row.Add(colIndex, ExternalCellValueType.Error, PalConvertUtil.ToByte(value));
        }

        private void ReadExternCellString(ExternalRow row)
        {
            recordData = reader.ReadRecordData();
            int colIndex = BitConverter.ToInt32(recordData, 0);
            string strValue = XlsbHelper.ReadString(recordData, 4);

            // A negative string length makes ReadString return null, and then no cell is added at
            // all.
            if (strValue == null)
            {
                return;
            }
            row.Add(colIndex, ExternalCellValueType.String, strValue);
        }

        /// <summary>
        /// The claimed count is clamped to 0 through (length − 4) / 4, because each name needs at
        /// least its 4-byte length prefix. A 20-byte record claiming 10 names yields 4. The names
        /// are read in sequence, with GetString advancing index.
        /// </summary>
        private void ReadTabs()
        {
            recordData = reader.ReadRecordData();
            int count = BitConverter.ToInt32(recordData, 0);
            int maxCount = (recordData.Length - 4) / 4;
            if (count < 0)
            {
                count = 0;
            }
            else if (count > maxCount)
            {
                count = maxCount;
            }

            int index = 4;
            string[] sheetNames = new string[count];
            for (int i = 0; i < count; i++)
            {
                sheetNames[i] = XlsbHelper.GetString(recordData, ref index);
            }
            m_supData.SheetNamesList = sheetNames;
        }

        /// <summary>
        /// Data starts at index 2, after a two-byte field whose first byte selects the kind, and
        /// two strings follow. For type 0 the first string is a relationship id; its target is
        /// URL-decoded and stored with the relationship type, and a placeholder path is used when
        /// there is no map. Type 1 passes both strings as they stand. Type 2 resolves the first
        /// string through the map and passes the pair in reversed order. Any other value leaves
        /// Type unchanged.
        /// </summary>
        private void ReadBSupBook()
        {
            recordData = reader.ReadRecordData();
            int index = 2;
            string text = XlsbHelper.GetString(recordData, ref index);
            string text2 = XlsbHelper.GetString(recordData, ref index);
            switch (recordData[0])
            {
                case 0:
                    m_supData.Type = SupbookType.External;
                    if (relationsMap != null)
                    {
                        DataRelationship relation = (DataRelationship)relationsMap[text];
                        text = relation.Target;
                        text = UrlHelper.UrlDecode(text);
                        m_supData.SetUrl07(text, relation.Type);
                    }
                    else
                    {
                        m_supData.SetUrl07("Book1.xlsb", "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing");
                    }
                    break;
                case 1:
                    m_supData.Type = SupbookType.DDELink;
                    m_supData.Set2007LinkedData(text, text2);
                    break;
                case 2:
                    m_supData.Type = SupbookType.OLELink;
                    if (relationsMap != null)
                    {
                        text = ((DataRelationship)relationsMap[text]).Target;
                        text = UrlHelper.UrlDecode(text);
                    }
                    m_supData.Set2007LinkedData(text2, text);
                    break;
            }
        }
	}
}
