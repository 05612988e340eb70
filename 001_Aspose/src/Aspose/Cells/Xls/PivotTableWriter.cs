/*
 * Serializes one pivot table view into BIFF8 records on a DataOutStream. Write drives the whole
 * sequence: the view record, per-field records from WriteBaseFields and the item writer, the axis
 * lists from WriteFields, line items, extended view data, formats with their rules and filters,
 * tag and connection records, and finally the SXAddl records from WriteSxAddl. Byte arrays
 * captured on load are replayed unchanged where present: kept SxEx data, external source data and
 * additional infos. The record order comes from the sequence of calls in Write and must be kept.
 */
using Aspose.Cells.Pivot;
using Aspose.Cells.Pivot.Record;
using Aspose.Cells.Xls.Records;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Xls
{
	/// <summary>
	/// PivotTableWriter.
	/// </summary>
	class PivotTableWriter
	{
		/// <summary>
		/// Table being written; every record is built from its fields and collections, so it must
		/// be fully prepared before Write is called.
		/// </summary>
		PivotTable _pt;

        internal PivotTableWriter(PivotTable pivotTable)
        {
			_pt = pivotTable;

        }


		/// <summary>
		/// Writes each kept byte array unchanged, in list order, as already-encoded record data.
		/// </summary>
		void WriteKeeped(ArrayList list, DataOutStream stream)
		{
			foreach(byte [] b in list)
			{
				stream.WriteData(b);
			}
		}
		/// <summary>
		/// Writes nothing when the table has no cache or its cache is data-model based, so such
		/// tables are left out of the BIFF8 output.
		/// </summary>
		internal void Write(DataOutStream stream)
		{
			if (_pt._pivotCache == null || _pt._pivotCache.IsDataModelDatasource)
				return;

			SxViewRecord view = new SxViewRecord(_pt);
			view.WriteRecord(stream);

			WriteBaseFields(stream);

			WriteFields(stream);

			// One SxLi record object is reused: row line items are written first, then column line
			// items.
			SxLiRecord record = new SxLiRecord();
			record.SetData(_pt._rowSxLi);
			record.WriteRecord(stream);

			record.SetData(_pt._columnSxLi);
			record.WriteRecord(stream);

			// Set before SxExRecord is built from the whole pivot table. Formats skipped in the
			// loop below are not counted here.
			int formatCount = 0;
			for (int k = 0; k < _pt._formats.Count; k++)
			{
				PivotTableFormat f = _pt._formats[k];
				// Keep this test identical to the one in the format loop, or the count stored in
				// the view will not match the number of SxFormat records written.
				if (!(f._ActionType == PivotFormatActionType.Formatting && f.DxfId == -1))
					formatCount++;
			}
			_pt._sxView._sizeOfFormats = (short)formatCount;

			SxExRecord sxEx = new SxExRecord(_pt);

			sxEx.WriteRecord(stream);

			// Raw SxEx-related bytes retained from the loaded file follow the regenerated SxEx
			// record.
			if (_pt._sxView.SxEXkept != null)
			{
				WriteKeeped(_pt._sxView.SxEXkept, stream);
			}

			// Each emitted format is written as SxFormat, then SxRule for its area, then one
			// SxFilt per area filter, each followed by SxItm when it lists item indexes, and last
			// its SxDXF.
			for (int i = 0; i < _pt._formats.Count; i++ )
			{
				PivotTableFormat pf = _pt._formats[i];
				
				// Issue #33555: Add for dataBounded is true.
				if(pf._ActionType == PivotFormatActionType.Formatting && pf.DxfId == -1 )
					continue;

				SxFormatRecord sxf = new SxFormatRecord(pf);
				SxDXFRecord sdxf = new SxDXFRecord(pf);

				// The SxDXF record is written after the rule and filters, so its length is
				// computed here and stored in the SxFormat header before that header is written.
				sxf.SetDxfSize((short)sdxf.Length);
				sxf.WriteRecord(stream); // write the SxFormatRecord to excel
				
				PivotArea pa = pf._PivotArea;
				SxRuleRecord paRecord = new SxRuleRecord(pa);

				paRecord.WriteRecord(stream);

				
				for (int j = 0; j < pa._filters.Count; j++)
				{
					PivotAreaFilter paf = pa._filters[j];
					SxFiltRecord filter = new SxFiltRecord(paf, _pt.DataField);
					
					filter.WriteRecord(stream);
					if(paf.ItemIndexes.Count > 0)
					{
						SxItmRecord itm = new SxItmRecord(paf.ItemIndexes);
						itm.WriteRecord(stream);
					}
				}

				sdxf.WriteRecord(stream);
			}

			QsiSXTagRecord tag = new QsiSXTagRecord();		
			tag.SetSxTag(_pt);

			tag.WriteRecord(stream);

			// Kept external source bytes take precedence. Only without them is a database query
			// and OLE DB connection regenerated from the first source connection, and only when
			// its source type is 5 and its connection string is set.
			if (_pt.keepExternalSourceData != null)
			{
				WriteKeeped(_pt.keepExternalSourceData, stream);
			}
			else if(_pt._pivotCache != null && _pt._pivotCache.IsXlsxExternalConnection)
			{
				ExternalConnections.ExternalConnection [] cons = _pt.GetSourceDataConnections();
				if(cons != null && cons.Length > 0 && cons[0] != null)
				{
					ExternalConnections.ExternalConnection con = cons[0];
					if(con._sourceType == 5 && ((ExternalConnections.DBConnection)con).ConnectionString != null)
					{
						Biff8OutStream bots = new Biff8OutStream(stream, 0x2020);
						XlsQueryTableWriter.WriteDBQueryExt(bots, con);
						XlsQueryTableWriter.WriteOleDbConn(bots, con, 255);
					}
				}
			}

			Pivot.Record.SxViewEx9Record sxViewEx9 = new Pivot.Record.SxViewEx9Record(_pt._sxView);
			sxViewEx9.WriteRecord(stream);

			WriteSxAddl(stream);
		}

		/// <summary>
		/// Replays the additional info records captured on load when any exist, otherwise generates
		/// a fresh set.
		/// </summary>
		void WriteSxAddl(DataOutStream stream)
		{
			if (_pt._additionalInfos.Count > 0)
			{
				// Last field named by a 0x17/0x00 record; a later 0x17/0x19 record is rebuilt from
				// this field's current flags instead of being copied, and is copied raw while no
				// field has been named yet.
				PivotField theField = null;
				for (int i = 0; i < _pt._additionalInfos.Count; i++)
				{
					byte[] recordData = _pt._additionalInfos[i];

					// Records with first byte 0x00 and one of the three listed subtypes are
					// regenerated from the table; any other record is copied unchanged.
					if (recordData[0] == 0x00)
					{
						if (recordData[1] == 0x1E)//SXDVerUpdateDate
						{
							SXAddlRecord.Write0864Record(stream, 0x00, 0x1E, _pt, null);
						}
						else if (recordData[1] == 0x02)//SXPairAddl
						{
							SXAddlRecord.Write0864Record(stream, 0x00, 0x02, _pt, null);
						}
						else if (recordData[1] == 0x19)//SXPairCacheVersion
						{
							SXAddlRecord.Write0864Record(stream, 0x00, 0x19, _pt, null);
						}
						else
						{
							SXAddlRecord.WriteRawRecord(stream, _pt._additionalInfos[i]);
						}
						continue;
					}
					else if (recordData[0] == 0x17)
					{
						if (recordData[1] == 0x00)//N17SXView::SubType00
						{
							// A positive 16-bit value at offset 8 means a field name is present;
							// the name is read from that same offset and looked up in the base
							// fields.
							int offset = 8;
							short fieldNameOffset = BitConverter.ToInt16(recordData, offset);
							if (fieldNameOffset > 0)
							{
								int[] a_fieldNamePos = new int[]{ offset };
								string fieldName = BiffStringHelper.ReadBiffString(recordData, a_fieldNamePos);
								theField = _pt.BaseFields[fieldName]; //the field like  SxMemberReadList: SxMemberItemReadGetIndexItemReadGetID 255
							}
							SXAddlRecord.WriteRawRecord(stream, _pt._additionalInfos[i]);
						}
						else if (recordData[1] == 0x19 && theField != null)//SXAddl_SXCField12, SubType N17SXView::SubType19
						{
							int bits = To_SXCField12_SXDVer12Info(theField);
							SXAddlRecord.WriteIntRecord(stream, 0x17, 0x19, bits);
						}
						else
						{
							SXAddlRecord.WriteRawRecord(stream, _pt._additionalInfos[i]);
						}
						continue;
					}
					SXAddlRecord.WriteRawRecord(stream, _pt._additionalInfos[i]);
				}
			}
			else
			{
				// Fresh path: leading records, one group per flagged base field, then trailing
				// records.
				SXAddlRecord.WriteInPivotToBinBefore(stream, _pt);

				WriteSXAddl_SXCField12(stream);

				SXAddlRecord.WriteInPivotToBinAfter(stream, _pt);
			}
		}

		/// <summary>
		/// Packs three field flags into one value: compact display sets 8, non-default auto sort
		/// sets 16, and excluding new items from filters sets 32. For example ShowCompact true,
		/// NonAutoSortDefault false and IsIncludeNewItemsInFilter false give 8 | 32 = 40; zero
		/// means no flag applies.
		/// </summary>
		static int To_SXCField12_SXDVer12Info(PivotField field)
		{
			int bits = 0;
			if (field.ShowCompact)
				bits |= 8;
			if (field.NonAutoSortDefault)
				bits |= 16;
			if (!field.IsIncludeNewItemsInFilter)
				bits |= 32;

			return bits;
		}

		/// <summary>
		/// For each base field with nonzero flags writes a three-record group: the field name, the
		/// flag value, and a closing 0x17/0xFF record with value 0. Fields with zero flags get no
		/// group.
		/// </summary>
		void WriteSXAddl_SXCField12(DataOutStream stream)
		{
			for (int i = 0; i < _pt.BaseFields.Count; i++)
			{
				PivotField field = _pt.BaseFields[i];
				int bits = To_SXCField12_SXDVer12Info(field);
				if (bits == 0)
					continue;
				
				SXAddlRecord.WriteStringRecord(stream, 0x17, 0x00, field.Name); //sno  SxMemberReadList: SxMemberItemReadGetIndexItemReadGetID 255
				SXAddlRecord.WriteIntRecord(stream, 0x17, 0x19, bits);
				SXAddlRecord.WriteIntRecord(stream, 0x17, 0xFF, 0);
			}
		}

		/// <summary>
		/// Writes each base field in collection order as SxVd, then its SxVi item records when it
		/// has items, then SxVdEx, all taken from the field's stored view data.
		/// </summary>
		internal void WriteBaseFields(DataOutStream stream)
		{
			List<PivotField> items = _pt.BaseFields.InnerList;
			foreach (PivotField field in items)
			{
				SxVdRecord sxVd = new SxVdRecord();
				sxVd.SetSxVd(field._sxVd);
				sxVd.WriteRecord(stream);
				if (field._pivotItems != null && field._pivotItems.Count > 0)
				{
					Write(stream, field._pivotItems);
				}
				SxVdExRecord ex = new SxVdExRecord();
				ex.SetSxVDEx(field._sxVd);
				ex.WriteRecord(stream);
			}
		}

		/// <summary>
		/// Writes one SxVi per pivot item, then the subtotal item records, reusing a single record
		/// object.
		/// </summary>
		void Write(DataOutStream stream, PivotItemCollection items)
		{
			SxViRecord sxVi = new SxViRecord();

			foreach (PivotItem item in items.InnerList)
			{
				sxVi.SetPivotItem(item);
				sxVi.WriteRecord(stream);
			}

			PivotField pivotField = items._u_pivotField;
			// Automatic subtotals with bit 0 set yield one subtotal item of type 1. Otherwise,
			// unless subtotals are None, each set bit i from 1 to 13 yields an item of type i+1; a
			// subtotal type of 0x0006 sets bits 1 and 2 and writes items of types 2 and 3.
			if (pivotField.IsAutoSubtotals && (pivotField._sxVd._subtotalType & 0x01) != 0)
			{
				sxVi.SetItem(1, 0, 65535, null);
				sxVi.WriteRecord(stream);
			}
			else if (!pivotField.GetSubtotals(PivotFieldSubtotalType.None))
			{
				ushort subtotalType = pivotField._sxVd._subtotalType;
				for (int i = 1; i < 14; i++)
				{
					if ( (subtotalType >> i & 0x1) == 0x1)
					{
						sxVi.SetItem((short)(i+1), 0, 65535, null);
						sxVi.WriteRecord(stream);
					}
				}
			}
		}

		/// <summary>
		/// Row and column SxIVd records are written only for non-empty axes, then SxPi when page
		/// fields exist, then one SxDi per data field in order.
		/// </summary>
		internal void WriteFields(DataOutStream stream)
		{
		
			PivotFieldCollection rowFields = _pt._rowFields;
			PivotFieldCollection colFields = _pt._columnFields;
			PivotFieldCollection pageFields = _pt._pageFields;
			PivotFieldCollection dataFields = _pt._dataFields;
			
			int count1 = rowFields.Count; 
			int count2 = colFields.Count;
			SxiVdRecord record = new SxiVdRecord();

			if (count1 > 0)
			{							
				record.SetFields(rowFields);
				record.WriteRecord(stream);
			}
			if (count2 > 0)
			{
				record.SetFields(colFields);
				record.WriteRecord(stream);
			}

			if (pageFields.Count > 0)
			{
				SxPiRecord piRecord = new SxPiRecord();
				piRecord.SetFields(pageFields);
				piRecord.WriteRecord(stream);
			}

			if (dataFields.Count > 0)
			{
				SxDiRecord diRecord = new SxDiRecord();
				for (int i = 0; i < dataFields.Count; i++)
                {
                    diRecord.SetPivotField(dataFields[i]._sxDi);
                    diRecord.WriteRecord(stream);
                }
			}
		}
   
    }
}
