/*
 * Writes one worksheet as a DBF table: row 0 supplies the field names, and each later row up to
 * the last used row becomes one fixed-width record. WriteDbf picks the sheet and then runs the
 * steps in a fixed order. BuildFields gives every column a type and a byte width, and WriteHeader
 * sums those widths into recordLength. WriteFieldDescriptors writes one descriptor per column, and
 * WriteRecords fills each record from the same widths. Dispose and Finish both release the cells'
 * access cache and drop the workbook and stream.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Aspose.Cells.Saving;

namespace Aspose.Cells
{
	internal sealed class DbfWriter : IStreamFinalizer, IDisposable, ICountable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlagAttribute]
		private Workbook workbook;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Stream stream;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AccessCacheOptions accessCacheOptions;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlagAttribute]
		private Cells cells;

		/// <summary>
		/// Row that supplies the field names; nothing here assigns it, so it stays 0 and data
		/// starts at row 1.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int headerRow;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int maxRow;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int columnCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DbfSaveOptions saveOptions;

		/// <summary>
		/// Bytes per record: one leading flag byte plus the sum of all field widths; WriteHeader
		/// sets it and WriteRecords depends on it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int recordLength;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<FieldSpec> fields;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Encoding encoding;

		public DbfWriter(Workbook c, SaveOptions e)
		{
			workbook = c;
			saveOptions = DbfSaveOptions.chpx(e);
			accessCacheOptions = AccessCacheOptions.None;
		}

		public void Close(Stream c)
		{
			WriteDbf(c);
		}

		public void Dispose()
		{
			CloseCells();
			workbook = null;
			stream = null;
		}

		public void Finish()
		{
			CloseCells();
			workbook = null;
			stream = null;
		}

		public int Count()
		{
			return 16777747;
		}

		public void WriteDbf(Stream c)
		{
			stream = c;
			Cells sheetCells;
			// When WorkbookInvoker.InvokeScript returns true the first worksheet is written,
			// otherwise the active one.
			if (WorkbookInvoker.InvokeScript(workbook, 8, FileFormatType.Dif))
			{
				sheetCells = workbook.Worksheets[0].Cells;
			}
			else
			{
				sheetCells = workbook.Worksheets[workbook.Worksheets.ActiveSheetIndex].Cells;
			}
			maxRow = sheetCells.MaxRow;
			columnCount = sheetCells.MaxDataColumn + 1;
			cells = sheetCells;
			fields = new List<FieldSpec>(columnCount);
			BuildFields();
			WriteHeader();
			WriteFieldDescriptors();
			WriteRecords();
			c.Flush();
		}

		private void WriteRecords()
		{
			// Template record of spaces: a missing row is written as this blank record, and in a
			// present row any bytes a value does not fill stay as spaces.
			byte[] blankRecord = new byte[recordLength];
			for (int i = 0; i < blankRecord.Length; i++)
			{
				blankRecord[i] = 32;
			}
			for (int j = headerRow + 1; j <= maxRow; j++)
			{
				Row row = cells.Rows.chos(j, true, false, false);
				if (row == null)
				{
					stream.Write(blankRecord, 0, blankRecord.Length);
				}
				else
				{
					byte[] record = new byte[recordLength];
					Buffer.BlockCopy(blankRecord, 0, record, 0, record.Length);
					// The first byte of each record is its deletion flag, and a space marks the
					// record as not deleted.
					record[0] = 32;
					int offset = 1;
					for (int k = 0; k < columnCount; k++)
					{
						FieldSpec field = fields[k];
						Cell cellOrNull = row.GetCellOrNull(k);
						switch (field.cellKind)
						{
						case CellKind.Logical:
						{
							// Writes 'T' (84) only for a true boolean cell; an empty, false or
							// non-boolean cell gives 'F' (70).
							byte b = 70;
							if (cellOrNull != null && cellOrNull.Type == CellValueType.IsBool && cellOrNull.BoolValue)
							{
								b = 84;
							}
							record[offset] = b;
							break;
						}
						case CellKind.Numeric:
						{
							byte[] numberBytes = BitConverter.GetBytes((cellOrNull == null) ? 0.0 : cellOrNull.DoubleValue);
							Buffer.BlockCopy(numberBytes, 0, record, offset, numberBytes.Length);
							break;
						}
						case CellKind.Character:
						{
							byte[] textBytes = Encoding.ASCII.GetBytes((cellOrNull == null) ? string.Empty : cellOrNull.StringValue);
							Buffer.BlockCopy(textBytes, 0, record, offset, textBytes.Length);
							break;
						}
						case CellKind.WideCharacter:
						{
							// Encoding.Unicode writes two bytes per UTF-16 code unit, which is why
							// BuildFields doubles the width of wide fields.
							byte[] wideBytes = Encoding.Unicode.GetBytes((cellOrNull == null) ? string.Empty : cellOrNull.StringValue);
							Buffer.BlockCopy(wideBytes, 0, record, offset, wideBytes.Length);
							break;
						}
						}
						// rowIndex holds the field's byte width, so a column whose kind stayed
						// Unknown has width 0 and takes no space in the record.
						offset += field.rowIndex;
					}
					stream.Write(record, 0, record.Length);
				}
			}
		}

		private void BuildFields()
		{
			Row row = cells.Rows.chos(headerRow, true, false, false);
			for (int i = 0; i < columnCount; i++)
			{
				Cell cell = (row == null) ? null : row.chnw(i, true, false);
				FieldSpec field = new FieldSpec();
				field.cellKind = CellKind.Unknown;
				fields.Add(field);
				// A missing header cell gets a generated name ending in its 1-based column number;
				// names longer than 11 characters are cut to fit the name slot of a descriptor.
				field.name = ((cell == null) ? (StringTable.xjd(-301353024) + NumberFormatter.aped(i + 1)) : cell.StringValue);
				if (field.name.Length > 11)
				{
					field.name = field.name.Substring(0, 11);
				}
			}
			// Longest text seen so far in each column, in characters.
			int[] maxText = new int[columnCount];
			for (int j = headerRow + 1; j <= maxRow; j++)
			{
				Row dataRow = cells.Rows.chos(j, true, false, false);
				if (dataRow != null)
				{
					for (int k = 0; k < columnCount; k++)
					{
						FieldSpec field = fields[k];
						Cell cellOrNull = dataRow.GetCellOrNull(k);
						// With ExportAsString every column becomes text. For example, the values
						// "ab" and "hello" give a Character field of width 5; if any value fails
						// StringCodec.acgz, the field turns wide for good and its width becomes
						// 10.
						if (saveOptions.ExportAsString)
						{
							string text = (cellOrNull == null) ? string.Empty : cellOrNull.StringValue;
							if (field.cellKind != CellKind.WideCharacter)
							{
								if (!StringCodec.acgz(text))
								{
									field.cellKind = CellKind.WideCharacter;
								}
								else if (field.cellKind == CellKind.Unknown)
								{
									field.cellKind = CellKind.Character;
								}
							}
							maxText[k] = Math.Max(maxText[k], text.Length);
							int length = (field.cellKind == CellKind.Character) ? maxText[k] : (maxText[k] * 2);
							if (field.rowIndex < length)
							{
								field.rowIndex = length;
							}
						}
						else if (cellOrNull != null)
						{
							// maxText counts the display text of every cell, numeric and boolean
							// included, so a column that later turns into text is sized to its
							// longest value so far.
							maxText[k] = Math.Max(maxText[k], cellOrNull.StringValue.Length);
							switch (cellOrNull.Type)
							{
							case CellValueType.IsNull:
								break;
							case CellValueType.IsNumeric:
								// A column stays Numeric with width 8 only while every value seen
								// is numeric. Because widths only grow, a Numeric column that
								// later turns into text keeps at least 8 bytes.
								if (field.cellKind == CellKind.Unknown || field.cellKind == CellKind.Numeric)
								{
									field.cellKind = CellKind.Numeric;
									field.rowIndex = 8;
								}
								else
								{
									string numberText = cellOrNull.StringValue;
									if (field.cellKind != CellKind.WideCharacter && !StringCodec.acgz(numberText))
									{
										field.cellKind = CellKind.WideCharacter;
									}
									else if (field.cellKind != CellKind.WideCharacter)
									{
										field.cellKind = CellKind.Character;
									}
									int numberLength = (field.cellKind == CellKind.Character) ? maxText[k] : (maxText[k] * 2);
									if (field.rowIndex < numberLength)
									{
										field.rowIndex = numberLength;
									}
								}
								break;
							default:
								if (cellOrNull.Type == CellValueType.IsBool)
								{
									if (field.cellKind == CellKind.Unknown || field.cellKind == CellKind.Logical)
									{
										field.cellKind = CellKind.Logical;
										// A logical field is one byte wide. A bool that follows
										// another type turns the column into text at least 5 bytes
										// wide, or 10 bytes when wide.
										field.rowIndex = 1;
									}
									else
									{
										field.cellKind = ((field.cellKind == CellKind.WideCharacter) ? CellKind.WideCharacter : CellKind.Character);
										int boolLength = (field.cellKind == CellKind.Character) ? Math.Max(5, maxText[k]) : (Math.Max(5, maxText[k]) * 2);
										if (field.rowIndex < boolLength)
										{
											field.rowIndex = boolLength;
										}
									}
								}
								else
								{
									string stringValue = cellOrNull.StringValue;
									if (field.cellKind != CellKind.WideCharacter)
									{
										if (!StringCodec.acgz(stringValue))
										{
											field.cellKind = CellKind.WideCharacter;
										}
										else
										{
											field.cellKind = CellKind.Character;
										}
									}
									int stringLength = (field.cellKind == CellKind.Character) ? maxText[k] : (maxText[k] * 2);
									if (field.rowIndex < stringLength)
									{
										field.rowIndex = stringLength;
									}
								}
								break;
							}
						}
					}
				}
			}
		}

		private void WriteHeader()
		{
			byte[] header = new byte[32];
			// Byte 0 is written as 48, followed by the current local year, month and day.
			int offset = 0;
			// The date bytes below store the year as years since 1900, so 2024 is stored as 124.
			header[offset++] = 48;
			DateTime now = DateTime.Now;
			header[offset++] = (byte)(now.Year - 1900);
			header[offset++] = (byte)now.Month;
			header[offset++] = (byte)now.Day;
			// With headerRow at 0, WriteRecords writes rows 1 through maxRow, so maxRow equals the
			// record count.
			Array.Copy(BitConverter.GetBytes(maxRow), 0, header, offset, 4);
			offset += 4;
			// Header length counts this 32-byte header, one 32-byte descriptor per field and the
			// terminator byte, so 3 fields give 4*32+1 = 129. Only the first two bytes of the int
			// are copied, which are its low-order bytes on a little-endian machine.
			Array.Copy(BitConverter.GetBytes((fields.Count + 1) * 32 + 1), 0, header, offset, 2);
			offset += 2;
			recordLength = 1;
			foreach (FieldSpec field in fields)
			{
				recordLength += field.rowIndex;
			}
			Array.Copy(BitConverter.GetBytes(recordLength), 0, header, offset, 2);
			offset += 2;
			stream.Write(header, 0, 32);
		}

		private void WriteFieldDescriptors()
		{
			// Each 32-byte descriptor holds the name from offset 0, the kind as a type byte at
			// offset 11 and the width at offset 16; the list ends with byte 13.
			encoding = EncodingProvider.CodePageToEncoding(0);
			byte[] descriptor = new byte[32];
			foreach (FieldSpec field in fields)
			{
				Array.Clear(descriptor, 0, descriptor.Length);
				int offset = 0;
				Array.Copy(encoding.GetBytes(field.name), 0, descriptor, offset, field.name.Length);
				offset += 11;
				descriptor[offset] = (byte)field.cellKind;
				offset += 5;
				Array.Copy(BitConverter.GetBytes(field.rowIndex), 0, descriptor, offset, 2);
				offset += 2;
				stream.Write(descriptor, 0, descriptor.Length);
			}
			stream.WriteByte(13);
		}

		private void CloseCells()
		{
			if (cells == null)
			{
				return;
			}
			// Passes the bitwise complement of accessCacheOptions, which is None here, and then
			// nulls cells, so a second call from Dispose or Finish does nothing.
			cells.cbmq.CloseAccessCache(~accessCacheOptions);
			cells = null;
		}
	}
}
