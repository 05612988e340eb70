/*
 * Builds the byte payloads of two pivot-table records. SxViewRecord reads the PivotTable given to
 * its constructor and that table's view settings. ToBin lays out a fixed 44-byte block of ranges,
 * cache index, data-field placement, field counts and option bits, with the view name and data
 * name after it. SxViRecord encodes one pivot item as a type, a flag word, an index and an
 * optional caption: SetPivotItem fills it from a PivotItem, and the static SetOption maps a flag
 * word back onto an item. Each record keeps its bytes in the inherited data buffer, with Length
 * set to match.
 */
using System;
using System.Text;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Represents SXVIEW excel biff record.
	/// </summary>
	internal class SxViewRecord : Aspose.Cells.Record.BIFFRecord
	{
		/// <summary>
		/// Both are set in the constructor; ToBin reads the name, options and number from sxView
		/// and everything else from pivotTable.
		/// </summary>
		SxView sxView = null;
		PivotTable pivotTable = null;
		/// <summary>
		/// The payload is built here, so later changes to the pivot table are not reflected unless
		/// ToBin is called again.
		/// </summary>
		internal SxViewRecord(PivotTable pt)
		{
			Identifier = 0xB0;
			this.sxView = pt._sxView;
			this.pivotTable = pt;
			ToBin();
		}

		/// <summary>
		/// Writes four 2-byte values at offset (first row, last row, first column, last column) and
		/// reports 8 bytes used; an end column of 300 is written as 255.
		/// </summary>
		internal int WriteCellAreaToBin(byte[] buffer, int offset, CellArea ca)
		{
			Array.Copy(BitConverter.GetBytes((ushort)ca.StartRow), 0, buffer, offset, 2);
			Array.Copy(BitConverter.GetBytes((ushort)ca.EndRow), 0, buffer, offset + 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)ca.StartColumn), 0, buffer, offset + 4, 2);
			int endColmn = 0;
			if (ca.EndColumn > 255)
			{
				endColmn = 255;
				Array.Copy(BitConverter.GetBytes((ushort)endColmn), 0, buffer, offset + 6, 2);
			}
			else
				Array.Copy(BitConverter.GetBytes((ushort)ca.EndColumn), 0, buffer, offset + 6, 2);

			return 8;
		}

		/// <summary>
		/// Packs view flags into a mask: column grand total 0x1, row grand total 0x2, auto-format
		/// 0x8, then the six apply-format flags from 0x10 up to 0x200.
		/// </summary>
		private int ToOption(SxView sxView)
		{
			int option = 0;
			if (sxView.ShowColumnGrand)
				option |= 0x00001;
			if (sxView.ShowRowGrand)
				option |= 0x00002;
			if (sxView.IsAutoFormat)
				option |= 0x00008;
			if (sxView.ApplyNumberFormats)
				option |= 0x00010;
			if (sxView.ApplyFontFormats)
				option |= 0x00020;
			if (sxView.ApplyAlignmentFormats)
				option |= 0x00040;
			if (sxView.ApplyBorderFormats)
				option |= 0x00080;
			if (sxView.ApplyPatternFormats)
				option |= 0x00100;
			if (sxView.ApplyWidthHeightFormats)
				option |= 0x00200;

			return option;
		}

		/// <summary>
		/// Builds the record data.
		/// </summary>
		internal void ToBin()
		{
			// Length is 44 fixed bytes plus the encoded sizes of both names; the names follow at
			// offset 44 without their own length prefixes.
			int length = BiffStringHelper.StringBytesLength(sxView._name);
			length += BiffStringHelper.StringBytesLength(sxView._dataName);
			Length = (short)(44 + length);
			data = new byte[Length];

			int offset = 0;
			WriteCellAreaToBin(data, offset, pivotTable.TableRange1);
			offset += 8;
			CellArea ca = pivotTable.ColumnRange;

			int firstRow = ca.StartRow + 1;
			int endColRow = ca.EndRow + 1;
			if ((pivotTable._dataFields.Count != 0) && (pivotTable._rowFields.Count != 0) && (pivotTable._columnFields.Count == 0))
			{
				firstRow = ca.EndRow + 1;
				endColRow = ca.EndRow + 1;
			}
			// Bytes 8-13: first header row, the row after ColumnRange's end row, and ColumnRange's
			// start column.
			Array.Copy(BitConverter.GetBytes((ushort)pivotTable.firstHeaderRow), 0, data, offset, 2);
			Array.Copy(BitConverter.GetBytes((ushort)(endColRow)), 0, data, offset + 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)ca.StartColumn), 0, data, offset + 4, 2);

			offset += 6;
			// Bytes 14-15 hold the cache index; with no cache they stay zero because the buffer is
			// newly allocated. Bytes 16-17 are written as zero.
			if (pivotTable._pivotCache != null)
			{
				Array.Copy(BitConverter.GetBytes((short)pivotTable._pivotCache.Index), 0, data, offset, 2);
			}
			Array.Copy(BitConverter.GetBytes((short)0), 0, data, offset + 2, 2);

			offset += 4;
			// Bytes 18-21 hold the axis of the data field (1 for rows, 2 for columns) and its
			// position on that axis. With fewer than two data fields, rows and 0xFFFF are written.
			if (pivotTable._dataFields.Count < 2)
			{
				Array.Copy(BitConverter.GetBytes((short)(0x0001)), 0, data, offset, 2);
				Array.Copy(BitConverter.GetBytes((ushort)(0xFFFF)), 0, data, offset + 2, 2);
			}
			else
			{
				PivotField pf = pivotTable.DataField;
				int dataFieldIndex = pf.Position;
				// A data field on neither axis leaves the axis word zero and keeps its position.
				// Example: with three row fields, position 2 is the last one, so 0xFFFF is
				// written; position 1 is written as 1.
				switch (pf._fieldType)
				{
					case PivotFieldType.Column:
						Array.Copy(BitConverter.GetBytes((short)(0x0002)), 0, data, offset, 2);

						if (dataFieldIndex == (pivotTable.ColumnFields.Count - 1))
							dataFieldIndex = -1;
						break;
					case PivotFieldType.Row:
						Array.Copy(BitConverter.GetBytes((short)(0x0001)), 0, data, offset, 2);

						if (dataFieldIndex == (pivotTable.RowFields.Count - 1))
							dataFieldIndex = -1;

						break;
				}

				
				if (dataFieldIndex == -1)
				{
					// The data field is placed at the last position.
					Array.Copy(BitConverter.GetBytes((ushort)0xFFFF), 0, data, offset + 2, 2);
				}
				else
				{
					Array.Copy(BitConverter.GetBytes((ushort)dataFieldIndex), 0, data, offset + 2, 2);
				}
				
			}
			offset += 4;
			// Bytes 22-31: the number of source fields, then the numbers of row, column, page and
			// data fields.
			int temInt = pivotTable._sourcePivotFields.Count;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset, 2);
			offset += 2;

			temInt = pivotTable._rowFields.Count;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset, 2);

			temInt = pivotTable._columnFields.Count;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset + 2, 2);

			temInt = pivotTable._pageFields.Count;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset + 4, 2);

			temInt = pivotTable._dataFields.Count;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset + 6, 2);

			offset += 8;
			// Bytes 32-35: row and column data counts, each raised to at least 1, so a table with
			// no column data writes 1.
			int[] any = new int[2] { pivotTable.NumberOfRowData, pivotTable.NumberOfColumnData };
			any[0] = any[0] == 0 ? 1 : any[0];
			any[1] = any[1] == 0 ? 1 : any[1];

			Array.Copy(BitConverter.GetBytes((short)any[0]), 0, data, offset, 2);
			Array.Copy(BitConverter.GetBytes((short)any[1]), 0, data, offset + 2, 2);

			offset += 4;
			int option = ToOption(sxView);
			option = option & 0xFFFB;//clear bit 0x0004
			Array.Copy(BitConverter.GetBytes(option), 0, data, offset, 2);

			offset += 2;
			// Bytes 38-39 take the view's _number. Bytes 40-43 take the character counts of the
			// two names, not the byte lengths that were summed into Length.
			Array.Copy(BitConverter.GetBytes(sxView._number), 0, data, offset, 2);

			offset += 2;
			temInt = sxView._name.Length;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset, 2);
			offset += 2;
			temInt = sxView._dataName.Length;
			Array.Copy(BitConverter.GetBytes((short)temInt), 0, data, offset, 2);
			offset += 2;

			// The two names fill the bytes after offset 44, name first.
			offset += BiffStringHelper.WriteStringWithoutSize(data, offset, sxView._name);
			offset += BiffStringHelper.WriteStringWithoutSize(data, offset, sxView._dataName);
		}
	}

	/// <summary>
	/// The payload is built by SetItem rather than the constructor, so data stays unset until
	/// SetItem or SetPivotItem runs.
	/// </summary>
	internal class SxViRecord : Aspose.Cells.Record.BIFFRecord
	{
		internal SxViRecord()
		{
			Identifier = 0xB2;
		}
		/// <summary>
		/// Flag bits are hidden 0x1, detail hidden 0x2, formula 0x8 and missing 0x10; SetOption
		/// reads the same bits.
		/// </summary>
		private short GetOption(PivotItem item)
		{
			short option = 0;
			if (item.IsHidden0)
				option |= 0x0001;
			if (item.IsDetailHidden0)
				option |= 0x0002;
			if (item.IsFormula0)
				option |= 0x0008;
			if (item.IsMissing0)
				option |= 0x0010;

			return option;
		}
		/// <summary>
		/// Only turns flags on. A clear bit leaves the item's current value, so an item that is
		/// already hidden stays hidden when option is 0.
		/// </summary>
		internal static void SetOption(PivotItem item, short option)
		{
			if ((option & 0x0001) != 0)
				item.IsHidden0 = true;
			if ((option & 0x0002) != 0)
				item.IsDetailHidden0 = true;
			if ((option & 0x0008) != 0)
				item.IsFormula0 = true;
			if ((option & 0x0010) != 0)
				item.IsMissing0 = true;
		}
	
		internal void SetPivotItem(PivotItem item)
		{
			SetItem((short)item._type, GetOption(item), (ushort)item.Index, item._caption);
		}

		/// <summary>
		/// Layout: type at 0, flags at 2, index at 4, then at 6 the caption's character count
		/// followed by its bytes. A null caption writes 0xFFFF there with no text after it.
		/// </summary>
		internal void SetItem(short type, short sxViOption, ushort index, string name)
		{
			int offset = 0;
			Length = (short)(8 + BiffStringHelper.StringBytesLength(name));
			data = new byte[Length];
			Array.Copy(BitConverter.GetBytes((short)type), 0, data, offset, 2);
			Array.Copy(BitConverter.GetBytes((short)sxViOption), 0, data, offset + 2, 2);
			Array.Copy(BitConverter.GetBytes((ushort)index), 0, data, offset + 4, 2);
			offset += 6;
			if (name == null)
			{
				data[offset++] = 0xFF;
				data[offset++] = 0xFF;
			}
			else
			{
				int byteCount = name.Length;
				Array.Copy(BitConverter.GetBytes((ushort)byteCount), 0, data, offset, 2);
				offset += 2;
				offset += BiffStringHelper.WriteStringWithoutSize(data, offset, name);
			}
		}
	}
}
