/*
 * Reads one XLSB table part into a ListObject on the worksheet. Read pulls record ids from the
 * shared binary reader and sends each one to a handler. The table record creates the ListObject
 * and adds it to the sheet. The autofilter, columns, style and alt-text handlers then write into
 * that same object through the table field, so they need the table record to come first. Column
 * records are read in a nested loop, and each column gets its own sub-loop for formulas and XML
 * mapping. Records with no handler are skipped by their size, and the loop ends at the table end
 * record.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.OpenXLSB {
	/// <summary>
	/// Class for reading the xlsb table file'.
	/// </summary>
	internal class XlsbTableReader
	{

		#region Properties Defination


		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.Workbook workbook;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.XlsbReader xlsbReader;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.XlsbBinaryReader reader;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.Worksheet sheet;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.OpenXML.DataImpWorksheet sheetInfo;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.OpenXML.DataImpWhole GlobalData;

		/// <summary>
		/// Set by ReadTable and used by every other handler; after Read returns it holds the last
		/// table built, which the Table property also exposes.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.Tables.ListObject table = null;
		/// <summary>
		/// Scratch state shared by all handlers: the current record id, the body of the record
		/// being parsed, and the size of a skipped record. Each handler overwrites them, so their
		/// values mean nothing between records.
		/// </summary>
		private int id;
		private byte[] recordData;
		private int length;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.Cells cells;

        public ListObject Table
        {
            get { return table; }
            set { table = value; }
        }


        #endregion Properties Defination

        /// <summary>
        /// Takes the workbook and import data from the owning XlsbReader; the worksheet and binary
        /// reader are supplied later by Read.
        /// </summary>
        internal XlsbTableReader(XlsbReader reader)
        { 
			this.xlsbReader = reader;
			this.workbook = reader._workbook;
            this.GlobalData = reader._impData;
        }

        internal void Read(Aspose.Cells.OpenXML.DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader)
        {
            this.sheetInfo = sheetInfo;
			this.sheet = sheetInfo.Worksheet;
			this.cells = sheet.Cells;

			this.reader = binaryReader;

            // Each pass consumes one record, or one nested block for columns, so the reader sits
            // at the next record id when the loop repeats.
            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case (int)Record.XlsbTable.XlsbRtTable:
                        ReadTable();
                        break;

                    case (int)Record.XlsbTable.XlsbRtTableEnd:
                        // Skips the single size byte that follows the end record id, which leaves
                        // the reader past the table part before returning.
                        this.reader.Seek(1);
                        return;

                    case (int)Record.XlsbTable.XlsbRtAUTOFILTER:
                        ReadAfilter();
                        break;
                    case (int)Record.XlsbTable.XlsbRtTABLECOLUMNS:
                        ReadTableColumns();
                        break;
                    case (int)Record.XlsbTable.XlsbRtTABLE_STYLEINFO:
                        ReadTableStyleClient();
                        break;
                    //reader for BrtList14 which define alt texts to xlsbtable file
                    case (int)Record.XlsbTable.XlsbBrtList14:
                        ReadBrtList14();
                        break;
                    default:
                        // Records this reader does not interpret are skipped whole: the size is
                        // read, then that many bytes are passed over.
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;


				}
			}

		
		}

		
		private void ReadBrtList14()
		{
			// The body holds two strings starting at offset 4: the alternative text, then the
			// alternative description.
			recordData = reader.ReadRecordData();
            int offset = 4;
            string altText = XlsbHelper.ReadString(recordData, offset);
            table.AlternativeText = altText;
            // Each string takes a 4-byte character count followed by two bytes per character. For
            // example, "Sales" at offset 4 spans 4 + 10 bytes, which puts the description at
            // offset 18. A null text takes only the 4-byte count.
            offset += ((object)altText == null) 
                ? 4 
                : 4 + (altText.Length * 2);
            table.AlternativeDescription = XlsbHelper.ReadString(recordData, offset);

        }

        private void ReadTable()
		{
			// The first 16 bytes are the table's cell reference, read as start and end rows and
			// columns.
			recordData = reader.ReadRecordData();

			//Set the cell area.
			CellArea area = XlsbHelper.ReadRef(recordData, 0);
			// The new ListObject is tied to the sheet's list object collection and added to it
			// here, so the table exists on the sheet before its columns are read.
			table = new Aspose.Cells.Tables.ListObject(sheet.InitListObjects());
			table.SetInternalStartRow(area.StartRow);
			table.SetInternalStartColumn(area.StartColumn);
			table.SetInternalEndRow(area.EndRow);
			table.SetInternalEndColumn(area.EndColumn);
			sheet.m_ListObjects.Add(table);

			// Fixed 4-byte integers follow the reference at known offsets; the data source type is
			// mapped from its raw code by XlsbUtil.
			int srcType = BitConverter.ToInt32(recordData, 16);
			table.m_DataSourceType = XlsbUtil.GetTableDataSourceType(srcType);

			int tableID = BitConverter.ToInt32(recordData, 20);
			table.SetInternalId(tableID);

			int headerRowCount = BitConverter.ToInt32(recordData, 24);
			table.HeaderRowCount = headerRowCount;

			// Offset 32 is a flag byte: bit 0x01 is totals row ever shown, 0x02 is single cell,
			// 0x08 is insert row and 0x10 is published; bit 0x04 is not read.
			byte flag = recordData[32];
			table.IsTotalRowEverShown = (flag & 0x01) != 0;
			table.IsSingleCell = (flag & 0x02) != 0;
			table.InsertRowInsCells = (flag & 0x08) != 0;
			table.Published = (flag & 0x10) != 0;

			table._TotalsRowCount = BitConverter.ToInt32(recordData, 28);
			table.HeaderRowDxf = BitConverter.ToInt32(recordData, 36);
			table.DataDxf = BitConverter.ToInt32(recordData, 40);
			table.TotalsRowDxf = BitConverter.ToInt32(recordData, 44);
			table.TableBorderDxf = BitConverter.ToInt32(recordData, 48);
			table.HeaderRowBorderDxf = BitConverter.ToInt32(recordData, 52);
			table.TotalsRowBorderDxf = BitConverter.ToInt32(recordData, 56);
			table.ConnectionId = BitConverter.ToInt32(recordData, 60);
			// Three length-prefixed strings start at offset 64: name, display name and comment.
			// GetString moves offset past each one, so the order here must match the record.
			int offset = 64;
			string name = XlsbHelper.GetString(recordData, ref offset);
			bool isEmptyName = false;
			// An empty name is not stored; the display name below stands in for it when present.
			if (!string.IsNullOrEmpty(name))
			{
                // Set raw inner name here. 
				table.SetInternalName(name);
			}
			else
			{
				isEmptyName = true;
			}

			string displayName = XlsbHelper.GetString(recordData, ref offset);
			if (!string.IsNullOrEmpty(displayName))
			{
				table.InnerDisplayName = displayName;
				if (isEmptyName)
				{
                    // When absent to whole table name, use display name instead.
					table.SetInternalName(displayName);
				}
			}

            // Comment
            // Do not check comment existence. 
            // * Here comment value may be empty due to no comment, empty comment, etc
            table.Comment = XlsbHelper.GetString(recordData, ref offset);
        }

		private void ReadTableColumns()
		{
			recordData = reader.ReadRecordData();
			// The body's first integer is the column count. Each column record that follows is
			// numbered by its position, starting at 0, until the block's end record.
			int columnsNumber = BitConverter.ToInt32(recordData, 0);
			int columnIndex = 0;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case (int)Record.XlsbTable.XlsbRtTABLECOLUMN:
						// The index counts only column records, so other records inside the block
						// do not shift column positions.
						ReadTableColumn(columnIndex);
						++columnIndex;
						break;

					//End
					case (int)Record.XlsbTable.XlsbRtTABLECOLUMNs_END:
						this.reader.Seek(1);
						return;
					//Other records
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}

		}

        /// <summary>
        /// Attaches XML mapping properties to the column added most recently, which is the column
        /// whose sub-loop is running in ReadTableColumn.
        /// </summary>
        private void ReadBrtBeginListXmlCPr()
        {
            recordData = reader.ReadRecordData();
			ListColumn ls = table.ListColumns[table.ListColumns.Count - 1];
			ls.Property = ReadBrtBeginListXmlCPr(recordData);
		}




		/// <summary>
		/// Parses an XML column property body, shared with the single-cell reader. The map id is at
		/// offset 0, a flag byte at 4 whose bit 0x02 sets CanBeSingle, a data type byte at 8, and
		/// the path string at 12. Each field gets a 4-byte slot even where only one byte is read.
		/// </summary>
		internal static XmlColumnProperty ReadBrtBeginListXmlCPr(byte[] recordData)
		{
			Aspose.Cells.XmlColumnProperty prop;
			int offset = 0;
			prop = new XmlColumnProperty();

			prop.MapId = BitConverter.ToInt32(recordData, offset);

			offset += 4;

			prop.CanBeSingle = (recordData[offset] & 0x02) != 0;

			offset += 4;

			int dataType = (int)recordData[offset];
			prop.DataType = EnumHelper.ToXmlDataType(dataType);

			offset += 4;

			prop.Path = XlsbHelper.ReadString(recordData, offset);

			return prop;
		}

        /// <summary>
        /// Reads one column record, then its child records until the column end record. Integers
        /// fill offsets 0 to 23: id, totals function, three format indexes and query table field
        /// id. Three strings follow at offset 24: unique name, caption and totals row label.
        /// </summary>
        private void ReadTableColumn(int index)
        {
            recordData = reader.ReadRecordData();
            int offset = 24;
            string name = XlsbHelper.GetString(recordData, ref offset);


            // The column is added before its child records are read, since the XML property
            // handler finds it as the table's last column.
            ListColumn col = new ListColumn(table.ListColumns, name, index);
			col.UniqueName=name;
			table.ListColumns.Add(col);
			col.Id = BitConverter.ToInt32(recordData, 0);
			TotalsCalculation totalsCalc = XlsbUtil.GetTotalsCalculation(BitConverter.ToInt32(recordData, 4));
			col.SetInternalTotalsCalculation(totalsCalc);
			col.HeaderRowDxf = BitConverter.ToInt32(recordData, 8);
			col.DataDxf = BitConverter.ToInt32(recordData, 12);
			col.TotalsRowDxf = BitConverter.ToInt32(recordData, 16);
			col.QueryTableFieldId = BitConverter.ToInt32(recordData, 20);

			string caption = XlsbHelper.GetString(recordData, ref offset);
			
			// The caption is also set as the column's name, while the first string stays its
			// unique name.
			col.SetInternalCaption(caption);
			col.SetInternalName(caption);

			string totalsRowLabel = XlsbHelper.GetString(recordData, ref offset);
			col.m_totalsRowLabel = totalsRowLabel;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					//Table column end
					case (int)Record.XlsbTable.XlsbRtTABLECOLUMN_END:
						this.reader.Seek(1);
						return;

					//Calculated column formula.

					case (int)Record.XlsbTable.XlsbRtTABLECCFMLA:
						// Formula records start with a flag byte whose bit 0x2 marks an array
						// formula. The rest is kept as raw formula bytes, so a 10-byte body stores
						// 9.
						recordData = reader.ReadRecordData();
						col.m_IsArrayCaculatedColumnFormula = (recordData[0] & 0x2) != 0;
						col.BinaryCalculatedColumnFormula = new byte[recordData.Length - 1];
						Array.Copy(recordData, 1, col.BinaryCalculatedColumnFormula, 0, recordData.Length - 1);
						break;
					case (int)Record.XlsbTable.XlsbRtTABLE_TRFMLA:
						recordData = reader.ReadRecordData();
						col.m_IsArrayTotalsRowFormula = (recordData[0] & 0x2) != 0;
						col.BinaryTotalFormula = new byte[recordData.Length - 1];
						Array.Copy(recordData, 1, col.BinaryTotalFormula, 0, recordData.Length - 1);
						break;
					//BrtBeginListXmlCPr

					case (int)Record.XlsbTable.XlsbBrtBeginListXmlCPr:
						ReadBrtBeginListXmlCPr();
						break;

                    //Other Records
                    default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;


				}
			}
		}

        private void ReadTableStyleClient()
        {
            recordData = reader.ReadRecordData();

			// Bits 0x01, 0x02, 0x04 and 0x08 switch first column, last column, row stripe and
			// column stripe styling; the style name string starts at offset 2.
			byte flag = recordData[0];

			table.ShowTableStyleFirstColumn = (flag & 0x01) != 0;
			table.ShowTableStyleLastColumn = (flag & 0x02) != 0;
			table.ShowTableStyleRowStripes = (flag & 0x04) != 0;
			table.ShowTableStyleColumnStripes = (flag & 0x08) != 0;

			table.TableStyleName = XlsbHelper.ReadString(recordData, 2);

		}

        private void ReadAfilter()
        {
            // Autofilter parsing is handed to the worksheet reader, which fills the table's own
            // autofilter object from the current stream position.
            Aspose.Cells.AutoFilter autoFilter = table.InnerAutoFilter;
            XlsbWorksheetReader.ReadAutoFilter(autoFilter, reader);
        }

    }
}
