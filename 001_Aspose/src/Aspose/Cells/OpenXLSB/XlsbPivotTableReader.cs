using System;
using System.Collections.Generic;
using Aspose.Cells.Pivot;
using Aspose.Cells.Collections;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Reads one pivot table's records from the shared binary reader into a new PivotTable on the
	/// worksheet. Handlers pass state to each other through the fields below, so the order of the
	/// records matters: later records write into the hierarchy, data field or filter that an
	/// earlier record created.
	/// </summary>
	internal class XlsbPivotTableReader
	{
        /// <summary>
        /// The reader is set by Read. Every handler continues from its current position and must
        /// consume exactly the records it claims.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		XlsbBinaryReader reader;
		PivotTable pivotTable;
		int id;
		/// <summary>
		/// Payload of the record read most recently. Each handler overwrites it, so it is only
		/// meaningful right after a ReadRecordData call.
		/// </summary>
		byte[] recordData;
		int length;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Worksheet sheet;
		DataImpWorksheet sheetInfo;

        /// <summary>
        /// Set by ReadBrtBeginSXTH. Records 328, 330, 1040, 324 and 668 write into it, so they are
        /// only valid after a 318 record.
        /// </summary>
        PivotHierarchy pivotHierarchy;
		/// <summary>
		/// Cursor into Members or MemberProperties. It is reset to 0 by the count records 328 and
		/// 324 and advanced by 330 and 668. ReadBrtBeginISXTHRwCols also reuses it and leaves it
		/// equal to its count.
		/// </summary>
		int index;
		/// <summary>
		/// SxDI of the data field created by the latest 293 record. ReadSxDi14 and ReadSxDi15
		/// modify it and do nothing while it is null.
		/// </summary>
		SxDI sxDi;
		/// <summary>
		/// Filter created by the current ReadPivotFilter call. ReadPivotFilter15 writes into it.
		/// </summary>
		PivotFilter filter;
		/// <summary>
		/// Every area filter built by ReadPivotRules or ReadPivotRules14, across formats,
		/// conditional formats and auto sort scopes. They are applied together once the end record
		/// is reached.
		/// </summary>
		List<PivotAreaFilter> _allFilters = new List<PivotAreaFilter>();        

		internal XlsbPivotTableReader(XlsbReader reader)
		{
		}

		/// <summary>
		/// Loops over records until id 315. Each case consumes its record, or a nested begin/end
		/// group. Unknown ids are skipped by their size. If an interrupt is requested, it returns
		/// before creating any pivot table.
		/// </summary>
		internal void Read(DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader)
		{
            if (sheetInfo.Worksheet.Workbook.m_InterruptMonitor.CheckInterrupt())
            {
                return;
            }

			reader = binaryReader;
			this.sheetInfo = sheetInfo;
			this.sheet = sheetInfo.Worksheet;

			// The table is created and registered before any record is read, so every handler
			// writes into this same instance.
			pivotTable = new PivotTable(sheet.InitPivotTables());
			pivotTable.IsExcel2003Compatible = false;
            // Stays false unless a 299 or 301 record reaches ReadRowItems, which sets it to true.
            pivotTable._doneSxLi = false;
			sheet.m_PivotTables.AddRead(pivotTable);
			while (true)
			{
				// ReadRecordId only advances past the id. Each case must then read the size and
				// data itself, or the next id would be read from the wrong position.
				id = reader.ReadRecordId();

				switch (id)
				{
					case 315:
						// Skips the single byte that follows this end record's id, then applies
						// the collected area filters before returning.
						reader.Seek(1);
                        DoAfterReading();
						return;
					case 280:
						ReadSxView();
						break;
					case 314:	
						ReadSxLocation();
						break;
					case 285:	
						ReadSxVd();
						break;
                    case 288:  
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
					case 309:
						ReadRowFields();
						break;
					case 299:
						// Row and column item lists share ReadRowItems. It chooses the target list
						// from the Type of the collection passed in.
						ReadRowItems(pivotTable.RowFields);
						break;
					case 311:
						ReadColFields();
						break;
					case 301:
						ReadRowItems(pivotTable.ColumnFields);
						break;
					case 303:
						ReadPivotFormat();
						break;
                    case 558:
						ReadPivotConditionalFormat(pivotTable.ConditionalFormats);
						break;
                    case 1147:
                        ReadPivotConditionalFormat14(pivotTable.ConditionalFormats);
						break;
					case 289:
						ReadPageFields();
						break;
					case 293:
						ReadDataFields();
						break;
					case 1044:
						ReadSxDi14();
						break;
                    case 2136:	
						ReadSxDi15();
						break;
					case 513:
						ReadPivotTableStyleInfo();
						break;
                    case 601:
						ReadPivotFilter();
						break;
                    case 1062:
						ReadSxView14();
						break;
					case 316:
						recordData = reader.ReadRecordData();
						// A fresh hierarchy list. Each later 318 record appends to it, so 316 must
						// come before any 318.
						pivotTable._pivotHierarchies = new List<PivotHierarchy>();
						break;
					case 318:
						ReadBrtBeginSXTH();
						break;
					case 328:
						recordData = reader.ReadRecordData();
						// The count sizes Members, and the following 330 records fill it from
						// index 0. For example, a count of 3 expects three 330 records for
						// Members[0] to Members[2].
						int count = BitConverter.ToInt32(recordData, 0);
						pivotHierarchy.Members = new string[count];
                        pivotHierarchy.mpLevel = BitConverter.ToInt32(recordData, 4);
						index = 0;
						break;
					case 330:
						recordData = reader.ReadRecordData();
						int pos = 0;
						// Each member record carries one string at offset 0. A 330 record beyond
						// the count announced by 328 would run past the array.
						pivotHierarchy.Members[index++] = XlsbHelper.ReadString(recordData, pos);
						break;
                    case 1040:
                        ReadBrtSXTH14(pivotHierarchy);
                        break;
					case 324:
						recordData = reader.ReadRecordData();
						// Same pattern as 328: the count sizes MemberProperties, and each
						// following 668 record supplies one Int32 at offset 0.
						int count1 = BitConverter.ToInt32(recordData, 0);
						pivotHierarchy.MemberProperties = new int[count1];
						index = 0;
						break;
					case 668:
						recordData = reader.ReadRecordData();
						int value = BitConverter.ToInt32(recordData, 0);
						pivotHierarchy.MemberProperties[index++] = value;
						break;
					case 317:
					case 319:
					case 325:
					case 327:
					case 329:
					case 331:
						// These ids carry nothing this reader keeps, so they are skipped by size
						// like the default case.
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
					case 320:
				    	// The flag chooses the target array: true stores row hierarchies (id 320),
				    	// false stores column hierarchies (id 322).
				    	ReadBrtBeginISXTHRwCols(true); 
						break;
					case 322:
						ReadBrtBeginISXTHRwCols(false);
						break;
					case 3072:
						recordData = reader.ReadRecordData();
						pivotTable._uid = recordData;
						break;
					case 5000:
						recordData = reader.ReadRecordData();
                        // Each of the first three bytes is a flag that counts as set only when it
                        // equals exactly 1.
                        pivotTable._sxView.EnabledSubtotalsDefault = recordData[0] == 1;
                        pivotTable._sxView.SubtotalsOnTopDefault = recordData[1] == 1;
                        pivotTable._sxView.InsertBlankRowDefault = recordData[2] == 1;
						break;
                    case 2072:
                        ReadBrtBeginPivotTableUISettings();
                        break;
                    case 2134:
                        ReadBrtFieldListActiveItem();
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
						break;
				}
			}
		}

        /// <summary>
        /// Bit 0 of the first byte sets ignore on the hierarchy passed in, which is the one opened
        /// by the latest 318 record.
        /// </summary>
        private void ReadBrtSXTH14(PivotHierarchy fdb)
        {
            this.recordData = this.reader.ReadRecordData();
            fdb.ignore = (this.recordData[0] & 1) != 0;
        }

        /// <summary>
        /// Always replaces any existing settings object. Bit 1 of byte 4 gives _hideRel, and the
        /// source data name is read from offset 5.
        /// </summary>
        private void ReadBrtBeginPivotTableUISettings()
        {
            this.recordData = this.reader.ReadRecordData();
            this.pivotTable._UiSettings = new PivotTableUISettings();
            this.pivotTable._UiSettings._hideRel = (this.recordData[4] & 2) != 0;
            string s2 = XlsbHelper.ReadString(this.recordData, 5);
            this.pivotTable._UiSettings._sourceDataName = s2;
        }

        /// <summary>
        /// Creates the settings object and entity list when they are absent, then appends one
        /// entity: its type is byte 4 and its name is read from offset 8. A 2072 record read after
        /// this one replaces the settings and drops these entities.
        /// </summary>
        private void ReadBrtFieldListActiveItem()
        {
            this.recordData = this.reader.ReadRecordData();
            FieldListActiveTabTopLevelEntity fieldListActiveTabTopLevelEntity = new FieldListActiveTabTopLevelEntity();
            PivotTableUISettings pivotTableUISettings = this.pivotTable._UiSettings;
            if (pivotTableUISettings == null)
            {
                this.pivotTable._UiSettings = pivotTableUISettings = new PivotTableUISettings();
            }
            if (pivotTableUISettings._entities == null)
            {
                pivotTableUISettings._entities = new List<FieldListActiveTabTopLevelEntity>();
            }
            pivotTableUISettings._entities.Add(fieldListActiveTabTopLevelEntity);
            fieldListActiveTabTopLevelEntity.Type = this.recordData[4];
            string text = XlsbHelper.ReadString(this.recordData, 8);
            fieldListActiveTabTopLevelEntity.Name = text;
        }

		/// <summary>
		/// Opens a hierarchy and appends it to the list created by record 316. Options come from
		/// the first two bytes. Bit 0 of byte 4 says a caption follows at offset 6. An empty
		/// caption leaves the caption unset.
		/// </summary>
		private void ReadBrtBeginSXTH()
		{
			recordData = reader.ReadRecordData();
            pivotHierarchy = new PivotHierarchy();
			pivotTable._pivotHierarchies.Add(pivotHierarchy);
            pivotHierarchy.Options = BitConverter.ToInt16(recordData, 0);
			int pos = 4;
			if ((recordData[pos] & 1) != 0)
			{
				pos += 2;
                string caption = XlsbHelper.ReadString(recordData, pos);
                if (!string.IsNullOrEmpty(caption))
                {
                    pivotHierarchy.caption = caption;
                }
			}
		}

		/// <summary>
		/// The record holds a count followed by that many Int32 values at a 4-byte stride. For
		/// example, a count of 2 reads the values at offsets 4 and 8.
		/// </summary>
		private void ReadBrtBeginISXTHRwCols(bool rw)
		{
			recordData = reader.ReadRecordData();
			int count= BitConverter.ToInt32(recordData, 0);
			int[] array = new int[count];
			if (rw) pivotTable._rowHierarchies = array;
			else 
			{
				pivotTable._columnHierarchies = array;
			}
			int pos = 4;
			index = 0;
			for (; index < count; index++)
			{
				array[index] = BitConverter.ToInt32(recordData, pos);
				pos += 4;
			}
		}

		/// <summary>
		/// Reads the fixed header, the view name at offset 32, and then the optional strings in a
		/// fixed order. Each GetString call advances pos, so an absent string takes no space. The
		/// if blocks must keep this order to match the record layout.
		/// </summary>
		private bool ReadSxView()
		{
			recordData = reader.ReadRecordData();
			SxView sxView = pivotTable._sxView;
			sxView._createdVersion = recordData[0];
			sxView.grbit1 = BitConverter.ToInt32(recordData, 1);
			sxView.grbit2 = BitConverter.ToInt32(recordData, 5);
			sxView.grbit3 = recordData[9];
			pivotTable.PageFieldWrapCount = recordData[13];
			sxView._createdVersion = recordData[14];
			sxView._minRefreshableVersion = recordData[15];
			int type = BitConverter.ToInt16(recordData, 20);
            // The stored short is converted through OpenXMLUtil into the auto format type the
            // table keeps.
            pivotTable.SetReadAutoFormatType(OpenXMLUtil.GetAutoFormatType(type));
			// Cache id at offset 28. Bytes 16 to 19, 22 to 27 and 10 to 12 are not read here.
			pivotTable._cacheId = BitConverter.ToInt32(recordData, 28);
			int pos = 32;
			sxView._name = XlsbHelper.GetString(recordData, ref pos);
			if (sxView.ContainsCaptionOfValuesField)
			{
				sxView._dataName = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsCaptionOfGrand)
			{
				sxView._grandTotalName = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsErrorString)
			{
				sxView._errorString = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsNullString)
			{
				sxView._nullString = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsPageFieldStyle)
			{
                sxView._pageFieldStyle = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsTableStyle)
			{
				pivotTable.PivotTableStyleName = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsVacateStyle)
			{
				pivotTable._vacateStyle = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsTag)
			{
				sxView._tag = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsColumnHeaderCaption)
			{
				sxView._columnHeaderCaption = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxView.ContainsRowHeaderCaption)
			{
				sxView._rowHeaderCaption = XlsbHelper.GetString(recordData, ref pos);
			}
			return true;
		}

		/// <summary>
		/// Nine consecutive Int32 values at offsets 0 to 32 give the table's range, its first
		/// header, data row and data column, and its page row and column counts.
		/// </summary>
		private void ReadSxLocation()
		{
			recordData = reader.ReadRecordData();
			pivotTable._row = BitConverter.ToInt32(recordData, 0);
			pivotTable._lastRow = BitConverter.ToInt32(recordData, 4);
			pivotTable._column = BitConverter.ToInt32(recordData, 8);
			pivotTable._lastColumn = BitConverter.ToInt32(recordData, 12);
			pivotTable.firstHeaderRow = BitConverter.ToInt32(recordData, 16);
			pivotTable.firstDataRow = BitConverter.ToInt32(recordData, 20);
			pivotTable.firstDataCol = BitConverter.ToInt32(recordData, 24);
			pivotTable.rowPageCount = BitConverter.ToInt32(recordData, 28);	
			pivotTable.colPageCount = BitConverter.ToInt32(recordData, 32);
		}

        /// <summary>
        /// Runs only at the end record, so area filters from every format rule are applied after
        /// all fields and items exist.
        /// </summary>
        private void DoAfterReading()
        {
            if (_allFilters.Count > 0)
            {
                ImpPivotTable.SetFilters(pivotTable, _allFilters);
            }            
        }
		/// <summary>
		/// Each 285 record appends one base field, so a field's index equals the number of 285
		/// records before it. The field is linked to the cache field at the same position when the
		/// cache has that many fields. Nested item records are then read until id 286.
		/// </summary>
		private void ReadSxVd()
		{
			PivotField field = new PivotField(pivotTable.BaseFields);
            // The index is taken before AddReadField, so the first field gets 0 and the second
            // gets 1.
            field._IndexInSourceFields = pivotTable.BaseFields.Count;
            if (pivotTable._pivotCache != null
                && pivotTable._pivotCache._PivotCacheFields != null
                && field._IndexInSourceFields < pivotTable._pivotCache._PivotCacheFields.Count)
            {
                field._PivotCacheField = (PivotCacheField)pivotTable._pivotCache._PivotCacheFields[pivotTable.BaseFields.Count];
            }
			pivotTable.BaseFields.AddReadField(field);
			recordData = reader.ReadRecordData();
			// The low four bits are axis flags, and the first set bit in the order row, column,
			// page, data decides the type. For example, a value of 5 (row and page) gives Row. Bit
			// 3 also sets IsData on its own.
			int fieldType = recordData[0] & 15;
			field.IsData = (recordData[0] & 8) != 0;
			if ((fieldType & 1) != 0)
			{
				field._fieldType = PivotFieldType.Row;
			}
			else if ((fieldType & 2) != 0)
			{
				field._fieldType = PivotFieldType.Column;
			}
			else if ((fieldType & 4) != 0)
			{
				field._fieldType = PivotFieldType.Page;
			}
			else if ((fieldType & 8) != 0)
			{
				field._fieldType = PivotFieldType.Data;
			}
			int styleNumber = BitConverter.ToInt32(recordData, 4);
            SxVD sxVd = field._sxVd;
            sxVd._number = (short)styleNumber;
            // The Int32 format index is stored as a short and then resolved to a format string
            // through the workbook's format table.
            sxVd.m_numberFormat = sheet.Sheets.GetFormatString(field._sxVd._number);
			short subtotalType = BitConverter.ToInt16(recordData, 1);
			sxVd._subtotalType = (ushort)subtotalType;
			sxVd.grbit1 = recordData[3];
			sxVd.grbit2 = BitConverter.ToInt32(recordData, 8);
			// Offsets 12 and 16 are only read for auto-show fields, but the optional strings
			// always start at offset 20.
			if (sxVd.IsAutoShow)
			{
				sxVd._showItemSize = (short)BitConverter.ToInt32(recordData, 12);
				sxVd._showFieldIndex = (short)BitConverter.ToInt32(recordData, 16);
				
			}
			int pos = 20;
			if (sxVd.ContainsDisplayName)
			{
				sxVd._name = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxVd.ContainsSubName)
			{
				sxVd._SubName = XlsbHelper.GetString(recordData, ref pos);
			}
			if (sxVd.ContainsMemPropCaption)
			{
				sxVd._MemberPropertyCaption = XlsbHelper.GetString(recordData, ref pos);
			}
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 286:
                        reader.Seek(1);
						return;
					case 282:
						ReadPivotItem(field);
						break;
					// The payload of 459 is read past. The rule records that follow it, up to id
					// 248, fill the pivot area used as the field's auto sort scope.
					case 459:
                        recordData = reader.ReadRecordData();
                        PivotArea pivotArea = new PivotArea(pivotTable);
                        ReadPivotRules(pivotArea);
                        field._sxVd._AutoSortScopeRule = pivotArea;
						break;
                    case 1061:
						ReadSxVd14(field);
						break;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}
		}

		/// <summary>
		/// Type 0 appends a regular item, type 1 is skipped, and any other type switches on the
		/// matching subtotal through XlsbUtil.GetFieldSubtotalType.
		/// </summary>
		private void ReadPivotItem(PivotField field)
		{
			recordData = reader.ReadRecordData();
			byte type = recordData[0];
			
			if (type == 0)
			{
                PivotItem pivotItem = new PivotItem(field.PivotItems);
                field.PivotItems.Add(pivotItem);
                short val = (short)BitConverter.ToInt16(recordData, 1);
                // Bit 4 only marks that a caption follows at offset 7, so it is cleared from the
                // stored options. For example, 0x13 is stored as 0x03 and a caption is read.
                pivotItem._options = (short)(val & ~(1 << 4));
				pivotItem._dataIndex = BitConverter.ToInt32(recordData, 3);
				int pos = 7;
				if ((val & (1 << 4)) != 0) pivotItem._caption = XlsbHelper.ReadString(recordData, pos);
			}
			else if (type != 1)
			{
				field.SetSubtotals(XlsbUtil.GetFieldSubtotalType(type), true);
			}
		}

		/// <summary>
		/// The record holds a count followed by Int32 field indexes. The value -2 creates the
		/// values pseudo-field with type Row and adds the table's DataField. Any other value
		/// indexes BaseFields, so the 285 records must come first.
		/// </summary>
		private void ReadRowFields()
		{
			recordData = reader.ReadRecordData();
			int count = BitConverter.ToInt32(recordData, 0);
			PivotFieldCollection fields = pivotTable.RowFields;
			int pos = 4;
			for (int i = 0; i < count; i++)
			{
				int val = BitConverter.ToInt32(recordData, pos);
				if (val == -2)
				{
					pivotTable._dataPivotField = new PivotField(pivotTable, pivotTable.DataFields);
					pivotTable._dataPivotField._IndexInSourceFields = -2;
					pivotTable._dataPivotField._fieldType = PivotFieldType.Row;
					fields.AddReadField(pivotTable.DataField);
				}
				else
				{
					PivotField field = pivotTable.BaseFields[val];
					field._IndexInSourceFields = val;
					fields.AddReadField(field);                    
				}
				pos += 4;
			}
		}
		/// <summary>
		/// Mirrors ReadRowFields for the column axis. Whichever list holds -2 decides the data
		/// pivot field's type, and a later list overwrites an earlier one.
		/// </summary>
		private void ReadColFields()
		{
			recordData = reader.ReadRecordData();
			int count = BitConverter.ToInt32(recordData, 0);
			PivotFieldCollection fields = pivotTable.ColumnFields;
			int pos = 4;
			for (int i = 0; i < count; i++)
			{
				int val = BitConverter.ToInt32(recordData, pos);
				if (val == -2)
				{
					pivotTable._dataPivotField = new PivotField(pivotTable, pivotTable.DataFields);
					pivotTable._dataPivotField._IndexInSourceFields = -2;
					pivotTable._dataPivotField._fieldType = PivotFieldType.Column;
					fields.AddReadField(pivotTable.DataField);
				}
				else
				{
					PivotField field = pivotTable.BaseFields[val];
					field._IndexInSourceFields = val;
					fields.AddReadField(field);
				}
				pos += 4;
			}
		}

		/// <summary>
		/// One record per page field, giving it a fresh SxDI and SxPI. Unless the item count equals
		/// 1048830, that count is used as the selected item's index into the field's items, which
		/// 282 records must already have filled. Bits 0 and 1 of byte 12 mark a name and a caption
		/// read from offset 13.
		/// </summary>
		private void ReadPageFields()
		{
			recordData = reader.ReadRecordData();
			int fieldIndex = BitConverter.ToInt32(recordData, 0);
            PivotField field = pivotTable.BaseFields[fieldIndex];
			pivotTable.PageFields.AddReadField(field);
			field._sxDi = new SxDI();
			field._sxPi = new SxPI(field);
            SxDI sxDi = field._sxDi;
            field._IndexInSourceFields = fieldIndex;
			int cItem = BitConverter.ToInt32(recordData, 4);
			if (cItem != 1048830)
			{
				field._sxPi._selectedItemIndex = (short)cItem;
                field._sxPi._index = field._pivotItems[cItem].Index;
			}
			field._sxPi._hier = BitConverter.ToInt32(recordData, 8);
			byte grbitPi = recordData[12];
			int pos = 13;
			if ((grbitPi & 1) == 1)
			{
				field._sxPi._name = XlsbHelper.GetString(recordData, ref pos);
			}
			if ((grbitPi & 2) != 0)
			{
				field._sxPi._cap = XlsbHelper.GetString(recordData, ref pos);
			}
		}

		/// <summary>
		/// Applies to the data field from the latest 293 record. Without one, the record is still
		/// consumed but ignored. The display format is byte 4, the source field is at offset 8, and
		/// bit 0 of byte 12 marks a unique name at offset 13.
		/// </summary>
		private void ReadSxDi14()
		{
			recordData = reader.ReadRecordData();
			if (sxDi == null) return;
			int pos = 4;
            sxDi._dataDisplayFormat = (PivotFieldDataDisplayFormat)recordData[pos];
			pos += 4;
			sxDi.sourceField = BitConverter.ToInt32(recordData, pos);
			pos += 4;
			bool fUseUniqueName = ((recordData[pos] & 1) != 0);
			pos++;
			if (fUseUniqueName)
			{
				sxDi.uniqueName = XlsbHelper.ReadString(recordData, pos);
			}
		}

		/// <summary>
		/// Bit 0 of the first byte changes the function that ReadDataFields set to DistinctCount.
		/// </summary>
		private void ReadSxDi15()
		{
			recordData = reader.ReadRecordData();
			if (sxDi == null) return;
			int pos = 0;
			int dataBits = recordData[pos];
			if ((dataBits & 1) != 0) 
			{
				sxDi._function = ConsolidationFunction.DistinctCount;
			}
		}
		/// <summary>
		/// One record per data field, appended to DataFields. The source base field index is at
		/// offset 0 and the function code is byte 4. Codes 0 to 10 are mapped, and any other code
		/// leaves the SxDI's own default function.
		/// </summary>
		private void ReadDataFields()
		{
			recordData = reader.ReadRecordData();
			PivotFieldCollection fields = pivotTable.DataFields;
			PivotField pivotField = new PivotField();
			pivotField._u_pivotFields = fields;
			pivotField._IndexInSourceFields = fields.Count;
			fields.AddReadField(pivotField);
			int ifld = BitConverter.ToInt32(recordData, 0);
			pivotField._sourceField = pivotTable.BaseFields[ifld];
			pivotField.IsData = true;
			sxDi = new SxDI();
			// Kept in the sxDi field as well, so that following 1044 and 2136 records extend this
			// data field.
			sxDi = pivotField._sxDi = sxDi;
			sxDi._u_pivotField = pivotField;
			switch (recordData[4])
			{
				case 0:
					sxDi._function = ConsolidationFunction.Sum;
					break;
				case 1:
					sxDi._function = ConsolidationFunction.Count;
					break;
				case 2:
					sxDi._function = ConsolidationFunction.Average;
					break;
				case 3:
					sxDi._function = ConsolidationFunction.Max;
					break;
				case 4:
					sxDi._function = ConsolidationFunction.Min;
					break;
				case 5:
					sxDi._function = ConsolidationFunction.Product;
					break;
				case 6:
					sxDi._function = ConsolidationFunction.CountNums;
					break;
				case 7:
					sxDi._function = ConsolidationFunction.StdDev;
					break;
				case 8:
					sxDi._function = ConsolidationFunction.StdDevp;
					break;
				case 9:
					sxDi._function = ConsolidationFunction.Var;
					break;
				case 10:
					sxDi._function = ConsolidationFunction.Varp;
					break;
			}
            sxDi._dataDisplayFormat = (PivotFieldDataDisplayFormat)recordData[8];
			sxDi._baseFieldIndex = BitConverter.ToInt32(recordData, 12);
            uint val = BitConverter.ToUInt32(recordData, 16);
            // The value 4294967293 is stored as 0, and any other value is cast to int as it
            // stands.
            sxDi._baseItemIndex = (int)(val == 4294967293 ? 0 : val);
            sxDi._number = (short)BitConverter.ToInt32(recordData, 20);
            sxDi.m_numberFormat = sheet.Sheets.GetFormatString(sxDi._number);
			int pos = 25;
			// Byte 24 equal to 1 means a name string follows at offset 25.
			if (recordData[24] == 1)
			{
				sxDi._name = XlsbHelper.GetString(recordData, ref pos);
			}
			// Once -2 has been read among the row or column fields, each data field also gets an
			// item on the values pseudo-field pointing back to it. For example, the third data
			// field gets _dataIndex 2.
			if (pivotTable.DataField != null)
			{
				PivotItem pivotItem = new PivotItem(pivotTable._dataPivotField._pivotItems);
				pivotTable._dataPivotField._pivotItems.Add(pivotItem);
				pivotItem._dataIndex = pivotTable.DataFields.Count - 1;
				pivotItem._dataField = pivotField;
			}
		}

		/// <summary>
		/// Builds one PivotLine per 297 record until id 300 or 302. Each line is an int array: slot
		/// 0 is the repeat count, slot 1 the line type, slot 2 is set by ReadItem, slot 3 holds
		/// flags, and slots 4 onward hold one item index per axis field.
		/// </summary>
		private void ReadRowItems(PivotFieldCollection fields)
		{
            pivotTable._doneSxLi = true;
			recordData = reader.ReadRecordData();
			int count = BitConverter.ToInt32(recordData, 0);
			List<PivotLine> pivotLines = new List<PivotLine>(count);
			int len = 0;
			if (fields.Type == PivotFieldType.Row) pivotTable._rowSxLi = pivotLines;
			else pivotTable._columnSxLi = pivotLines;

			len = 4 + fields.Count;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 300:
					case 302:
						reader.Seek(1);
						return;
					case 297:
						int[] items = new int[len];
                        // Item slots default to 0x7FFF. Lines whose type is not 1 zero them again
                        // below.
                        for (int i = 4; i < len; i++) 
                        {
                           items[i] = 0x7FFF;
                        }
                        
                        // Bit 4096 marks a line on the axis that carries the values pseudo-field.
                        if (this.pivotTable.DataField != null && this.pivotTable.DataField._fieldType == fields.Type)
                        {
                            items[3] = (items[3] | 4096);
                        }

						recordData = reader.ReadRecordData();
						short xNumRange = BitConverter.ToInt16(recordData, 0);
						short lineType = BitConverter.ToInt16(recordData, 2);
						int itemType = BitConverter.ToInt32(recordData, 8);  
						// The item type is shifted left by one and merged into the flags.
						items[3] = (itemType << 1) | items[3];
						items[1] = lineType;
                        // Type 13 adds 2560, plus bit 1 when more than one data field sits on this
                        // axis. Type 14 replaces all flags with 8192, dropping the bits set above.
                        // Type 1 adds 512.
                        if (lineType == 13)
                        {
                            items[3] |= 2560;
                            if (pivotTable.BaseFields.GetDataFieldCount() > 1 && pivotTable.DataField != null && pivotTable.DataField._fieldType == fields.Type)
                            {
                                items[3] |= 1;
                            }
                        }
                        else if (lineType == 14)
                        {
                            items[3] = 8192;
                        }
                        else if (lineType == 1)
                        {
                            items[3] |= 512;
                        }
						if (lineType != 1)
						{
							for (int i = 4; i < len; i++) items[i] = 0;
						}
						items[0] = xNumRange;
						// The first xNumRange indexes are copied from the previous line, and
						// ReadItem writes the new ones after them. For example, with a previous
						// line holding 5, 2, 7 and xNumRange 2, the new line starts with 5, 2 and
						// the next index goes into slot 6.
						if (xNumRange > 0)
						{
							int[] lineItem = null;
							int count1 = pivotLines.Count;
							if (count1 > 0)
							{
								lineItem = pivotLines[count1 - 1]._sxli;
							}
							else 
							{
								lineItem = pivotLines[count1]._sxli;
							}
							
							for (int i = 0; i < xNumRange; i++) 
							{
							  items[4 + i] = lineItem[4 + i]; 
							}
						}
						ReadItem(items, xNumRange);
                        pivotLines.Add(new PivotLine(items, false, null));
                        break;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}
		}

		/// <summary>
		/// Reads 388 records, each holding a run of Int32 item indexes written from slot 4 plus
		/// item[0]. It stops at 298, or at 389, which first sets item[2]. For example, with item[0]
		/// equal to 2, one 8-byte record fills slots 6 and 7, and 389 then sets item[2] to 4.
		/// </summary>
		private void ReadItem(int[] item, int repeat)
		{
			int pos = 4;
			int index = 0;
			int may = item[0];
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 298:
						reader.Seek(1);
						return;
					case 389:
						item[2] = index + may;
						reader.Seek(1);
						return;
					case 388:
						recordData = reader.ReadRecordData();
						int cnt = recordData.Length / 4;
                        int index1 = 0;
                        for (int i = 0; i < cnt; i++)
                        {
                            item[pos + may] = BitConverter.ToInt32(recordData, index1);
                            index1 += 4;
                            pos++;
                            index++;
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
		/// Bits 1 to 5 of byte 0 map to the five style toggles, and bit 0 is not read. The style
		/// name is read from offset 2 and overwrites any name taken from ReadSxView.
		/// </summary>
		private void ReadPivotTableStyleInfo()
		{
			recordData = reader.ReadRecordData();
			byte cellBits = recordData[0];
			pivotTable.ShowPivotStyleLastColumn = ((cellBits & 2) != 0);
			pivotTable.ShowPivotStyleRowStripes = ((cellBits & 4) != 0);
			pivotTable.ShowPivotStyleColumnStripes = ((cellBits & 8) != 0);
			pivotTable.ShowPivotStyleRowHeader = ((cellBits & 16) != 0);
			pivotTable.ShowPivotStyleColumnHeader = ((cellBits & 32) != 0);
			int cName = 2;
			pivotTable.PivotTableStyleName = XlsbHelper.GetString(recordData, ref cName);
		}

		/// <summary>
		/// Only called from the loop in ReadPivotFilter, so filter refers to the filter that is
		/// being read.
		/// </summary>
		private void ReadPivotFilter15()
		{
			recordData = reader.ReadRecordData();
            filter._useWholeDay = (recordData[0] & 1) == 1 ? true : false;
		}
		/// <summary>
		/// Appends a filter and keeps the collection's _MaxId at the largest id read. Bits 0, 2 and
		/// 3 of byte 28 mark a caption and two string values read in that order from offset 30.
		/// Nested records follow until id 602.
		/// </summary>
		private void ReadPivotFilter()
		{
			recordData = reader.ReadRecordData();
			PivotFilterCollection fields = pivotTable._filters;
			filter = new PivotFilter(fields);
			fields.Add(filter);
			filter.fieldIndex = BitConverter.ToInt32(recordData, 0);
			filter.mpFieldIndex = BitConverter.ToInt32(recordData, 4);
			int ptype = BitConverter.ToInt32(recordData, 8);
			filter.type = XlsbUtil.GetPivotFilterType(ptype);
			filter.evalOrder = BitConverter.ToInt32(recordData, 12);
			filter.id = BitConverter.ToInt32(recordData, 16);
			if (filter.id > fields._MaxId)
			{
				fields._MaxId = filter.id;
			}
			filter.iMeasureFld = BitConverter.ToInt32(recordData, 20);
			byte flags = recordData[28];
			bool fUserCaption = ((flags & 1) != 0) ? true : false;
			bool fSetStrValue1 = ((flags & 4) != 0) ? true : false;
			bool fSetStrValue2 = ((flags & 8) != 0) ? true : false;
			int pos = 30;
			if (fUserCaption)
			{
				filter.name = XlsbHelper.GetString(recordData, ref pos);
			}
			if (fSetStrValue1)
			{
				filter.strValue1 = XlsbHelper.GetString(recordData, ref pos);
			}
			if (fSetStrValue2)
			{
				filter.strValue2 = XlsbHelper.GetString(recordData, ref pos);
			}
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 161:
						ReadAfilter(filter.m_AutoFilter);
						break;
					case 2079:
						ReadPivotFilter15();
						break;
					// At the end record, every Top10 column copies its item count into the show
					// item size of the base field at fieldIndex, so that index must be a valid
					// base field.
					case 602:
						for (int i = 0; i < filter.m_AutoFilter.m_FilterColumns.Count; i++)
						{
							FilterColumn column = filter.m_AutoFilter.m_FilterColumns[i];
							if (column.FilterType == FilterType.Top10)
							{
								PivotField field = pivotTable.BaseFields[filter.fieldIndex];
								field._sxVd._showItemSize = ((Top10Filter)column.Filter).Items;
							}
						}
                        reader.Seek(1);
                        return;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}
		}

		/// <summary>
		/// Bit 0 of byte 4 gives IsRepeatItemLabels, and bit 0 of byte 8 gives IsIgnorable.
		/// </summary>
		private void ReadSxVd14(PivotField field)
		{
			recordData = reader.ReadRecordData();
            field.IsRepeatItemLabels = ((recordData[4] & 1) != 0);
		    field._sxVd.IsIgnorable = (recordData[8] & 1) != 0;
		}

		private void ReadSxView14()
		{
			recordData = reader.ReadRecordData();
            SxView sxView = pivotTable._sxView;
            sxView.FillDownLabelsDefault = (recordData[4] & 1) != 0;
            sxView.OnlyVisualTotalsForSets = (recordData[4] & 2) != 0;
			sxView.EnableWhatIfAnalysis = ((recordData[4] & 4) != 0);
			sxView.AutoApplyWhatIfAnalysis = ((recordData[4] & 8) != 0);
			// This flag is inverted: HideValuesRow is true when bit 4 is clear.
			sxView.HideValuesRow = ((recordData[4] & 16) == 0);
			sxView.IsCalcMembersInAdvFilters = ((recordData[4] & 32) != 0);
            sxView.allocationMethod = (PivotAllocationMethod)recordData[5];
			int pos = 9;
           
			// The three strings start at offset 9 and are always read in this order. Each
			// GetString call advances pos past the previous string.
			sxView._altText = XlsbHelper.GetString(recordData, ref pos);
			sxView._altTextSummary = XlsbHelper.GetString(recordData, ref pos);
			sxView._weightExpression = XlsbHelper.GetString(recordData, ref pos);
		}

		/// <summary>
		/// When the sheet defines a _FILTERDATABASE name, its range is set on the filter first. The
		/// filter records themselves are parsed by XlsbWorksheetReader.ReadAutoFilter.
		/// </summary>
		private void ReadAfilter(AutoFilter autoFilter)
		{
			Name name = sheet.Workbook.Worksheets.m_Names["_FILTERDATABASE", sheet.Index];
			if (name != null)
			{
				autoFilter.SetName(name.GetRange());
			}
			XlsbWorksheetReader.ReadAutoFilter(autoFilter, reader);
		}
        
		/// <summary>
		/// The action type is byte 0 and DxfId is the Int32 at offset 2. The rule records that
		/// follow fill the format's pivot area.
		/// </summary>
		private void ReadPivotFormat()
		{
			recordData = reader.ReadRecordData();
			PivotTableFormat f = new PivotTableFormat(pivotTable._formats);
			pivotTable._formats.Add(f);
			f._ActionType = (PivotFormatActionType)recordData[0];
			f.DxfId = BitConverter.ToInt32(recordData, 2);
			ReadPivotRules(f._PivotArea);
		}

		/// <summary>
		/// Same as ReadPivotConditionalFormat, but scope, rule type and priority sit at offsets 20,
		/// 24 and 28, and the rules are read by ReadPivotRules14.
		/// </summary>
		private void ReadPivotConditionalFormat14(PivotConditionalFormatCollection pfcs)
		{
			recordData = reader.ReadRecordData();
			int i = pfcs.AddPivotFormatCondition();
            PivotConditionalFormat pf = pfcs[i];
			pf.m_scopeType = XlsbUtil.GetPivotConditionFormatScopeType(BitConverter.ToInt32(recordData, 20));
			pf.m_ruleType = XlsbUtil.GetPivotConditionFormatRuleType(BitConverter.ToInt32(recordData, 24));
			int priority = BitConverter.ToInt32(recordData, 28);
			pf.m_tempPriority = priority;
			PivotArea area = new PivotArea(pivotTable);
			pf._pivotAreas.AddRead(area);
			ReadPivotRules14(area);
		}

		/// <summary>
		/// Same layout and handling as ReadPivotRules, with every offset moved 4 bytes later. The
		/// ids are 1161 for the header, 1165 for a filter, 1167 for an item and 1162 for the end.
		/// The partial bounds need a length of exactly 28.
		/// </summary>
		private void ReadPivotRules14(PivotArea sxRule)
		{
			PivotAreaFilter pafs = null;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 1162:
						reader.Seek(1);
						return;
					case 1161:
						recordData = reader.ReadRecordData();
						sxRule.FieldIndex = recordData[4];
						int val = BitConverter.ToInt32(recordData, 8);
						sxRule.RuleType = (PivotAreaType)recordData[8];
						sxRule.OnlyData = ((val & 256) == 0) ? false : true;
						sxRule.OnlyLabel = ((val & 512) == 0) ? false : true;
						sxRule.IsRowGrandIncluded = ((val & 1024) == 0) ? false : true;
						sxRule.IsColumnGrandIncluded = ((val & 2048) == 0) ? false : true;
						sxRule.CacheBased = ((val & 4096) == 0) ? false : true;
						sxRule.IsOutline = ((val & 8192) == 0) ? false : true;
						sxRule.IsPartial = ((val & 16384) == 0) ? false : true;
						sxRule.CollapsedLevelsAreSubtotals = ((val & 32768) == 0) ? false : true;
						sxRule.AxisType = (PivotFieldType)(recordData[10] & 15);
						sxRule.Dim = (byte)(((recordData[10] & 240) >> 4) + ((recordData[11] & 15) << 4));
						if (sxRule.IsPartial && recordData.Length == 28)
						{
							sxRule.IrwFirst = recordData[12];
							sxRule.IrwLast = recordData[16];
							sxRule.IcolFirst = recordData[20];
							sxRule.IcolLast = recordData[24];
						}
						break;
					case 1165:
						recordData = reader.ReadRecordData();
						pafs = new PivotAreaFilter();
						sxRule._filters.Add(pafs);
						_allFilters.Add(pafs);
						pafs.BaseFieldIndex = (ushort)BitConverter.ToInt32(recordData, 4);
						short subtotalSet = (short)BitConverter.ToInt16(recordData, 12);
						pafs._subtotalsSet = (ushort)subtotalSet;
						pafs.Selected = ((recordData[14] & 1) == 0) ? false : true;
						break;
					case 1167:
						if (pafs != null)
						{
							recordData = reader.ReadRecordData();
							if (pafs.ItemIndexes == null)
							{
								pafs.ItemIndexes = new IntArrayList();
							}
							pafs.ItemIndexes.Add(BitConverter.ToInt32(recordData, 4));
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
		/// Adds one conditional format with scope, rule type and priority at offsets 0, 4 and 8,
		/// and fills a single pivot area from the rule records that follow.
		/// </summary>
		private void ReadPivotConditionalFormat(PivotConditionalFormatCollection pfcs)
		{
			recordData = reader.ReadRecordData();
			int i = pfcs.AddPivotFormatCondition();
            PivotConditionalFormat pf = pfcs[i];
			pf.m_scopeType = XlsbUtil.GetPivotConditionFormatScopeType(BitConverter.ToInt32(recordData, 0));
			pf.m_ruleType = XlsbUtil.GetPivotConditionFormatRuleType(BitConverter.ToInt32(recordData, 4));
			int priority = BitConverter.ToInt32(recordData, 8);
			pf.m_tempPriority = priority;
			PivotArea area = new PivotArea(pivotTable);
			pf._pivotAreas.AddRead(area);
			ReadPivotRules(area);
		}

		/// <summary>
		/// Reads rule records until id 248. Record 247 fills the area header, 251 starts a new area
		/// filter that is added both to the rule and to _allFilters, and 382 appends an item index
		/// to the latest filter.
		/// </summary>
		private void ReadPivotRules(PivotArea sxRule)
		{
			PivotAreaFilter pafs = null;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case 248:
						reader.Seek(1);
						return;
					case 247:
						recordData = reader.ReadRecordData();
						sxRule.FieldIndex = recordData[0];
						int val = BitConverter.ToInt32(recordData, 4);
						// RuleType is the low byte of the Int32 at offset 4. Bits 8 to 15 of the
						// same value hold the eight boolean flags below.
						sxRule.RuleType = (PivotAreaType)recordData[4];
						sxRule.OnlyData = ((val & 256) == 0) ? false : true;
						sxRule.OnlyLabel = ((val & 512) == 0) ? false : true;
						sxRule.IsRowGrandIncluded = ((val & 1024) == 0) ? false : true;
						sxRule.IsColumnGrandIncluded = ((val & 2048) == 0) ? false : true;
						sxRule.CacheBased = ((val & 4096) == 0) ? false : true;
						sxRule.IsOutline = ((val & 8192) == 0) ? false : true;
						sxRule.IsPartial = ((val & 16384) == 0) ? false : true;
						sxRule.CollapsedLevelsAreSubtotals = ((val & 32768) == 0) ? false : true;
						sxRule.AxisType = (PivotFieldType)(recordData[6] & 15);
						// Dim takes its low nibble from the high nibble of byte 6 and its high
						// nibble from the low nibble of byte 7. For example, bytes 0x30 and 0x02
						// give 3 + 0x20 = 35.
						sxRule.Dim = (byte)(((recordData[6] & 240) >> 4) + ((recordData[7] & 15) << 4));
						// The bounds are read only for partial areas whose record is exactly 24
						// bytes long. Each bound is the first byte of its 4-byte slot.
						if (sxRule.IsPartial && recordData.Length == 24)
						{
							sxRule.IrwFirst = recordData[8];
							sxRule.IrwLast = recordData[12];
							sxRule.IcolFirst = recordData[16];
							sxRule.IcolLast = recordData[20];
						}
						break;
					case 251:
						recordData = reader.ReadRecordData();
						pafs = new PivotAreaFilter();
						sxRule._filters.Add(pafs);
						_allFilters.Add(pafs);
						pafs.BaseFieldIndex = (ushort)BitConverter.ToInt32(recordData, 0);
						short subtotalSet = (short)BitConverter.ToInt16(recordData, 8);
						pafs._subtotalsSet = (ushort)subtotalSet;
						pafs.Selected = ((recordData[10] & 1) == 0) ? false : true;
						break;
					case 382:
						if (pafs != null)
						{
							recordData = reader.ReadRecordData();
							if (pafs.ItemIndexes == null)
							{
								pafs.ItemIndexes = new IntArrayList();
							}
							pafs.ItemIndexes.Add(BitConverter.ToInt32(recordData, 0));
						}
						break;
					default:
						length = reader.ReadRecordSize();
						reader.Seek(length);
						break;
				}
			}
		}
	}
}
