/*
 * Builds the chart records with identifier 0x1051 that link a series' name, values, categories and
 * bubble sizes to their source. Each payload starts with an id byte and a reference-type byte: 1
 * for a constant, 2 for a formula copied in from offset 6. The Set methods only fill the data
 * buffer. WriteALs writes a series' four records straight to the stream: the name through
 * WriteALInfo0, which adds a SeriesText record in the linked case and the titled unlinked case,
 * and the others through WriteALInfoValue, which writes the header and body itself.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents AI excel biff record.
	/// </summary>
	internal class ALRecord : BIFFRecord
	{
		internal ALRecord()
		{
			Identifier = 0x1051;
		}

		internal void SetEquation()
		{
			Length = 8;
			data = new byte[Length];
			data[1] = 0x1;
			data[2] = 0x1;
		}

		/// <summary>
		/// The index becomes the id byte of an 8-byte constant record.
		/// </summary>
		internal void SetIndex(int index)
		{
			Length = 8;
			data = new byte[Length];
			//index is [0,4]
			data[0] = (byte)(index);
			data[1] = 0x1;
		}

		internal void SetALInfo()
		{
			// AL with no biff8 reference formula.
			Length = 8;
			data = new byte[Length];
			data[1] = 0x1;
		}

		/// <summary>
		/// A null formula gives the 8-byte constant form; otherwise the record is 6 header bytes
		/// plus the formula, so a 7-byte formula makes Length 13.
		/// </summary>
		internal void SetALInfo(byte[] formula, bool isConstant)
		{
			if (formula == null)
			{
				// AL with no biff8 reference formula.
				Length = 8;
				data = new byte[Length];
				data[1] = 0x1;
				return;
			}
			Length = (short)(formula.Length + 6);
			data = new byte[Length];
			data[1] = isConstant ? (byte)0x1 : (byte)0x2;
			Array.Copy(formula, 0, data, 6, formula.Length);
		}

		/// <summary>
		/// Bytes 2-5 carry a number-format flag and a format number. They are filled only when the
		/// format isn't linked to the source or percentages are shown.
		/// </summary>
		internal void SetDataLabel(DataLabels labels, WorksheetCollection sheets, byte[] formula)
		{
			Length = 6;

			if (formula != null && formula.Length != 0)
			{
				Length = (short)(Length + formula.Length);
			}
			else
			{
				Length = (short)(Length + 2);
			}
			data = new byte[Length];

			data[1] = 0x1;
			if (!labels.NumberFormatLinked || labels.ShowPercentage)
			{
				// An explicit format string wins. Failing that, a positive inner number writes
				// labels.Number. With neither, showing percentages still sets the flag and puts
				// 0x9 in byte 4.
				if (!string.IsNullOrEmpty(labels.NumberFormat))
				{
					data[2] = 0x1;
					ushort numFmt = (ushort)labels.GetInnerNumber();
					Array.Copy(BitConverter.GetBytes(numFmt), 0, data, 4, 2);
				}
				else if (labels.GetInnerNumber() > 0)
				{
					data[2] = 0x1;
					Array.Copy(BitConverter.GetBytes(labels.Number), 0, data, 4, 2);
				}
				if (labels.ShowPercentage && (data[2] != 0x1))
				{
					data[2] = 0x1;

					data[4] = 0x9;
				}
			}

			// A formula switches the reference type to 2 and is copied after the 6 header bytes;
			// without one the record keeps 2 zero bytes there.
			if (formula != null && formula.Length != 0)
			{
				data[1] = 0x2;
				Array.Copy(formula, 0, data, 6, formula.Length);
			}
		}

		internal void WriteALInfo0(Chart chart, Series series, WorksheetCollection sheets, int sheetIndex, Xls.DataOutStream stream)
		{
			// title is read before the checks, so the linked branch below also passes the cached
			// text, which may be null, to WriteSeriesText.
			ChartData cd = series._nameParseData;
			string title = cd == null ? null : cd.CachedSimpleText;
			if (cd == null || cd.IsEmpty)
			{
				Length = 8;
				data = new byte[Length];
				data[1] = 0x1;
				WriteRecord(stream);
				return;
			}
			// An unlinked name is written as a constant link followed by a SeriesText record
			// holding the title. With no title, only the constant link is written.
			if (!cd.IsLinkedSource) // is used to store the series title.
			{
				if (title == null)
				{
					//no title
					Length = 8;
					data = new byte[Length];
					data[1] = 0x1;
					WriteRecord(stream);
					return;
				}
				Length = 8;
				data = new byte[Length];
				data[1] = 0x1;
				WriteRecord(stream);
				WriteSeriesText(title, stream);
				return;
			}
			byte[] formula = cd.ByteValues;

			Length = (short)(6 + formula.Length);
			data = new byte[Length];
			data[1] = 0x2;

			Array.Copy(formula, 0, data, 6, formula.Length);

			WriteRecord(stream);

			//use constand value to store the title.
			WriteSeriesText(title, stream);
		}

		/// <summary>
		/// Writes identifier and length directly to the stream instead of going through data and
		/// WriteRecord. Null data gives an 8-byte record whose reference type depends on id.
		/// </summary>
		internal void WriteALInfoValue(byte id, ChartData chartData, int sheetIndex, Xls.DataOutStream stream, int number)
		{
			stream.WriteShort(0x1051);

			if (chartData == null)
			{
				stream.WriteShort(8);
				stream.WriteByte(id);
				if (id == (byte)2)
				{
					// Xl Bug: Category with gap need reference.
					stream.WriteByte(0);
				}
				else
				{
					// *MUST* write reference info for value 1 or 3.
					stream.WriteByte(1);
				}
				stream.WriteShort(0);
				stream.WriteInt(0);
				return;
			}

			switch (chartData.DataType)
			{
				case ChartDataType.ConstValue:
					stream.WriteShort(8);
					stream.WriteByte(id);
					stream.WriteByte(1);
					stream.WriteShort(0);
					stream.WriteInt(0);
					break;
				case ChartDataType.CellAreaValue:
					byte[] formula = chartData.ByteValues;
					stream.WriteShort((short)(6 + formula.Length));
					stream.WriteByte(id);
					stream.WriteByte(0x2);
					// For values (id 1), bytes 4-5 carry number, which WriteALs passes as the
					// series number; other ids write four zero bytes.
					if (id == (byte)1)
					{
						stream.WriteShort(0);
						stream.WriteShort((short)number);
					}
					else
						stream.WriteInt(0);
					stream.WriteData(formula);
					break;
				// Any data type other than these two throws.
				default:
					throw new CellsException(ExceptionType.InvalidData, "Invalid ASeries values/xvalues/bubble sizes.");
			}
		}

		/// <summary>
		/// The order is fixed: name, values (id 1), categories (id 2), bubble sizes (id 3). A
		/// non-bubble series still gets an id-3 record, written with null data.
		/// </summary>
		internal void WriteALs(Chart chart, Series series, WorksheetCollection sheets, int sheetIndex, Xls.DataOutStream stream)
		{
			WriteALInfo0(chart, series, sheets, sheetIndex, stream);

			WriteALInfoValue(0x01, series.ValuesParseData, sheetIndex, stream, series.Number);
			WriteALInfoValue(0x02, series.XValuesParseData, sheetIndex, stream, 0);
			//writeBubbleSizes			
			if (ChartObjUtil.IsBubble(series.Type))
				WriteALInfoValue(0x03, series.BubbleSizesParseData, sheetIndex, stream, 0);
			else
				WriteALInfoValue(0x03, null, sheetIndex, stream, 0);


		}

		private void WriteSeriesText(string text, Xls.DataOutStream stream)
		{
			SeriesTextRecord rcd = new SeriesTextRecord(text);
			rcd.WriteRecord(stream);
		}

	}
}
