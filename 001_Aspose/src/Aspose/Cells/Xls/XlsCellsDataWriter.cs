/*
 * Serializes one worksheet's rows and cells into binary cell records, grouped into 32-row blocks.
 * Each block's row records and cell records are followed by an index record that lists where that
 * block's data begins. When the light-cells export data supplies a wrapper for the sheet, the
 * constructor writes this output at once, to a temporary file or to memory, and the public
 * WriteData later copies it. Otherwise the public WriteData walks the sheet itself. Adjacent RK
 * values and adjacent blank cells are buffered and written as combined records.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Record;
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Aspose.Cells.Xls
{
	internal class XlsCellsDataWriter
	{
		[CXXRawPointerMember]
		private Worksheet _sheet;

		[CXXRawPointerMember]
		private Cells _cells;

		[CXXRawPointerMember]
		private XlsExpData _xlsExpData;

		/// <summary>
		/// True when the light-cells export data gave a wrapper for this sheet; then the cell
		/// output is produced in the constructor rather than in WriteData.
		/// </summary>
		private readonly bool _hasLight;

		/// <summary>
		/// Created on the first shared-string cell that carries phonetic text; it keeps that cell's
		/// font and option plus at most 8192 single-cell areas.
		/// </summary>
		internal PhoneticInfo _PhoneticInfo;

		/// <summary>
		/// Byte length of the output written by the constructor; stays -1 when no light-cells
		/// wrapper exists for the sheet.
		/// </summary>
		internal readonly int _dataSize;

		private MemoryStream _cellsDataStream;

		/// <summary>
		/// Temporary file holding the light-cells output; WriteData deletes it after copying, so
		/// the copy can happen once.
		/// </summary>
		private string _cachedFile;

		/// <summary>
		/// After a write that finishes, _lastRow and _lastCol are one past the last used row and
		/// column, and all four bounds are 0 when no cell was written.
		/// </summary>
		internal int _firstRow = 0;

		internal int _lastRow = 0;

		internal int _firstCol = 0;

		internal int _lastCol = 0;

		/// <summary>
		/// Offset of each block's index record from where writing began, one per 32-row block; when
		/// the sheet is written later, the constructor pre-fills it with zeros so its Count is
		/// known before WriteData runs.
		/// </summary>
		internal IntArrayList _dbcellPosList = new IntArrayList();

		internal XlsCellsDataWriter(XlsExpData xlsExpData, int sheetIndex)
		{
			_xlsExpData = xlsExpData;
			_sheet = xlsExpData._globalExpData.Workbook.Worksheets[sheetIndex];
			_cells = _sheet.Cells;
			int dataSize = -1;
			if (xlsExpData._lightCellsExpData != null)
			{
				// A null wrapper means the provider has nothing for this sheet, so the sheet's own
				// cells are written later.
				ICellsDataWrapper dataWrapper = xlsExpData._lightCellsExpData.GetDataWrapper(_sheet);
				if (dataWrapper != null)
				{
					_hasLight = true;
					if (xlsExpData._cachedFileHeader != null)
					{
						// The export-wide prefix plus the sheet index gives each sheet its own
						// temporary file.
						string filePath = (_cachedFile = xlsExpData._cachedFileHeader + "_Cells" + PalFormatter.IntToStr(sheetIndex) + ".dat");
						Stream stream = File.Create(filePath);
						try
						{
							DataOutStream dosFinal = new DataOutStream(stream);
							WriteData(dosFinal, dataWrapper);
						}
						catch (Exception e)
						{
							// On failure the partial file is removed and the name cleared, so
							// WriteData will not copy it; a CellsException is rethrown unchanged,
							// and any other exception is wrapped as an IO CellsException.
							stream.Close();
							File.Delete(filePath);
							_cachedFile = null;
							if (e is CellsException)
							{
								throw (CellsException)e;
							}
							PalDebugUtil.Debug(e);
							throw new CellsException(ExceptionType.IO, "Exception of saving Xls: " + e.Message);
						}
						dataSize = (int)stream.Length;
						stream.Close();
					}
					else
					{
						_cellsDataStream = new MemoryStream(1024000);
						DataOutStream dosFinal2 = new DataOutStream(_cellsDataStream);
						WriteData(dosFinal2, dataWrapper);
						dataSize = (int)_cellsDataStream.Length;
						// Trims the buffer when its unused capacity exceeds a tenth of the data.
						// For example, 100000 bytes in a 1024000-byte capacity gives 924000*10 >
						// 100000, so the bytes are copied into an exact-size read-only stream;
						// 1000000 bytes gives 24000*10 < 1000000, so the buffer is kept.
						if ((_cellsDataStream.Capacity - dataSize) * 10 > dataSize)
						{
							byte[] data = new byte[dataSize];
							Array.Copy(_cellsDataStream.GetBuffer(), data, (int)_cellsDataStream.Length);
							_cellsDataStream = new MemoryStream(data, 0, data.Length, writable: false, publiclyVisible: true);
						}
					}
				}
				else
				{
					_hasLight = false;
				}
			}
			else
			{
				_hasLight = false;
			}
			_dataSize = dataSize;
			// No output is written yet; the index list gets one zero per 32-row block from the
			// first row through the row found for index 65535, matching the number of index
			// records WriteData will emit.
			if (!_hasLight)
			{
				AbstractRowCollection rowsData = _cells.RowsData;
				if (rowsData.Count <= 0)
				{
					return;
				}
				// A negative result encodes the insertion point as -position-1, and an adjacent
				// existing position is used instead.
				int position = rowsData.GetPosition(65535);
				if (position < 0)
				{
					position = rowsData.GetAdjacentPosition(-position - 1, true);
				}
				if (position > -1)
				{
					int idByPosition = rowsData.GetIdByPosition(position);
					int sequencePosition = rowsData.GetSequencePosition(0);
					if (sequencePosition < position)
					{
						sequencePosition = rowsData.GetIdByPosition(sequencePosition);
						// Example: a first row of 5 and a last row of 70 give 70/32 - 5/32 = 2,
						// and the loop runs for 2, 1 and 0, adding three entries.
						for (int count = idByPosition / 32 - sequencePosition / 32; count > -1; count--)
						{
							_dbcellPosList.Add(0);
						}
					}
					else
					{
						_dbcellPosList.Add(0);
					}
				}
			}
		}

		/// <summary>
		/// The light-cells path copies the output prepared by the constructor; the other path
		/// writes the sheet now and fills the bounds and the index list.
		/// </summary>
		internal void WriteData(DataOutStream dosFinal)
		{
			if (_hasLight)
			{
				if (_cachedFile != null)
				{
					Stream stream = File.OpenRead(_cachedFile);
					try
					{
						Aspose.Ss.SsMiscUtil.CopyStream(stream, dosFinal.BaseStream);
					}
					finally
					{
						stream.Close();
						// The temporary file is deleted even when the copy fails.
						File.Delete(_cachedFile);
					}
				}
				else if (_cellsDataStream != null)
				{
					_cellsDataStream.Seek(0L, SeekOrigin.Begin);
					_cellsDataStream.WriteTo(dosFinal.BaseStream);
				}
			}
			else
			{
				WriteData(dosFinal, new CellsDataWrapperSheet(_sheet));
			}
		}

		/// <summary>
		/// Pulls rows, and then each row's cells, from the wrapper. A block's row records are
		/// buffered in msRowRecs and its cell records in msCell, and both are flushed through
		/// WriteDBCell when a row past the block appears and once at the end. An interrupt returns
		/// at once, leaving the output and the bounds partial.
		/// </summary>
		private void WriteData(DataOutStream dosFinal, ICellsDataWrapper dataWrapper)
		{
			// Resets the state so the instance can write again; with no rows, the bounds are
			// zeroed and nothing is written.
			_dbcellPosList.Reset();
			_lastRow = 0;
			_lastCol = 0;
			AbstractRow next = dataWrapper.NextRow();
			if (next == null)
			{
				_firstRow = 0;
				_firstCol = 0;
				return;
			}
			MemoryStream msCell = new MemoryStream(128000);
			DataOutStream dosCell = new DataOutStream(msCell);
			MemoryStream msRowRecs = new MemoryStream(640);
			DataOutStream dosRowRecs = new DataOutStream(msRowRecs);
			int curStreamPos = (int)dosFinal.GetCurStreamPos();
			_firstRow = -1;
			_firstCol = -1;
			int rowIdx = next.RowIndex;
			// Last row of the block that holds the first row: row 70 gives 70 - 6 + 31 = 95.
			int blockEndRow = rowIdx - rowIdx % 32 + 31;
			int colIdx = -1;
			int startCol = 0;
			int endCol = 0;
			int xfIndex;
			bool refFlag;
			RowProperties rowProperties = new RowProperties();
			int rowXfIndex;
			// Pending run in the current row. colValues holds RK values and colXFs holds their
			// XFs; when colValues is empty, colXFs holds a run of blank cells. Either run ends
			// just before endCol.
			IntArrayList colValues = new IntArrayList();
			IntArrayList colXFs = new IntArrayList();
			// Per-block list: the block's stream position, the size of its first row record, then
			// the offset in msCell where each row's cells start.
			ArrayList positionList = new ArrayList();
			AbstractInterruptMonitor interruptMonitor = _sheet.InnerWorkbook.m_InterruptMonitor;
			if (interruptMonitor.CheckInterrupt())
			{
				return;
			}
			do
			{
				if (interruptMonitor.CheckInterrupt(200))
				{
					return;
				}
				RowProperties rowProperties2 = next.ToRowProperties(rowProperties, 15);
				// Explicit rows lend their XF to cells that have none; other rows fall back to 15.
				if (rowProperties2.IsRowExplicit)
				{
					rowXfIndex = next.RowXfIndex;
					refFlag = true;
				}
				else
				{
					rowXfIndex = 15;
					refFlag = false;
				}
				// XF indexes of 4095 or more become 15, here and for cells.
				if (rowXfIndex >= 4095)
				{
					rowXfIndex = 15;
				}
				rowIdx = rowProperties2.RowIndex;
				// Rows past index 65535 end the row loop; the last block is still flushed
				// afterwards.
				if (rowIdx > 65535)
				{
					break;
				}
				// Flushes one block per step, so a jump of several blocks also emits index records
				// for the empty blocks in between.
				while (rowIdx > blockEndRow)
				{
					WriteDBCell(positionList, msCell, msRowRecs, dosFinal, curStreamPos);
					blockEndRow += 32;
				}
				startCol = 0;
				endCol = 0;
				CellData cellData = dataWrapper.NextCell();
				if (cellData != null)
				{
					startCol = cellData.Column;
					if (startCol < _firstCol || _firstCol < 0)
					{
						_firstCol = startCol;
					}
					do
					{
						if (interruptMonitor.CheckInterrupt(200))
						{
							return;
						}
						colIdx = cellData.Column;
						// Cells past column 255 end this row's cell loop.
						if (colIdx > 255)
						{
							break;
						}
						// A gap after a pending RK run ends that run, since combined records need
						// adjacent columns.
						if (colIdx > endCol && colValues.Count > 0)
						{
							WriteRKValues(dosCell, colValues, colXFs, rowIdx, endCol);
						}
						if (colValues.Count > 0)
						{
							if (cellData.RawType != RawCellValueType.RK)
							{
								WriteRKValues(dosCell, colValues, colXFs, rowIdx, endCol);
							}
						}
						else if (colXFs.Count > 0)
						{
							// A non-blank cell ends a pending blank run, and a gap of more than 3
							// columns does too.
							if (cellData.RawType != RawCellValueType.Null)
							{
								WriteBLANKValues(dosCell, colXFs, rowIdx, endCol);
							}
							else if (colIdx - endCol > 3)
							{
								WriteBLANKValues(dosCell, colXFs, rowIdx, endCol);
							}
							else if (endCol < colIdx)
							{
								for (int i = endCol; i < colIdx; i++)
								{
									if (refFlag)
									{
										colXFs.Add(rowXfIndex);
										continue;
									}
									int columnXF = _cells.ColumnStyleAccessor.GetColumnXF(i);
									colXFs.Add((columnXF >= 0) ? columnXF : 15);
								}
							}
						}
						xfIndex = cellData.XfIndex;
						// -1 means the cell has no XF of its own: use the row's XF for explicit
						// rows, else the column's XF, else 15.
						if (xfIndex == -1)
						{
							if (refFlag)
							{
								xfIndex = rowXfIndex;
							}
							else
							{
								xfIndex = _cells.ColumnStyleAccessor.GetColumnXF(colIdx);
								if (xfIndex < 0)
								{
									xfIndex = 15;
								}
							}
						}
						if (xfIndex >= 4095)
						{
							xfIndex = 15;
						}
						switch (cellData.RawType)
						{
						case RawCellValueType.RK:
							colValues.Add((int)cellData.Value);
							colXFs.Add(xfIndex);
							break;
						case RawCellValueType.Double:
							// The 14-byte body holds row, column and XF as 2 bytes each, plus the
							// 8-byte double.
							dosCell.WriteShort(515);
							dosCell.WriteShort(14);
							dosCell.WriteUShort((ushort)rowIdx);
							dosCell.WriteShort((short)colIdx);
							dosCell.WriteShort((short)xfIndex);
							dosCell.WriteData(BitConverter.GetBytes((double)cellData.Value));
							break;
						case RawCellValueType.String:
						{
							RefString refString = (RefString)cellData.Value;
							int sstIndex;
							// In light-cells mode, a string that has no shared-table index and is
							// longer than 255 characters is added to the shared string table, with
							// ForceGatherString set only around that call.
							if ((sstIndex = refString.Index) < 0 && refString.Value.Length > 255 && _hasLight)
							{
								_xlsExpData._lightCellsExpData.ForceGatherString = true;
								refString = _xlsExpData.Workbook.Worksheets.StringTable.AddString(refString.Value);
								_xlsExpData._lightCellsExpData.ForceGatherString = false;
								sstIndex = refString.Index;
							}
							if (sstIndex < 0)
							{
								// Inline string: a 9-byte body (row, column, XF, character count,
								// flag) plus the encoded bytes; the flag is 0 when the byte count
								// equals the character count and 1 otherwise.
								byte[] array = BiffStringHelper.GetStringData(refString.Value);
								dosCell.WriteShort(516);
								dosCell.WriteShort((short)(9 + array.Length));
								dosCell.WriteUShort((ushort)rowIdx);
								dosCell.WriteShort((short)colIdx);
								dosCell.WriteShort((short)xfIndex);
								dosCell.WriteShort((short)refString.Value.Length);
								dosCell.WriteByte((refString.Value.Length == array.Length) ? ((byte)0) : ((byte)1));
								dosCell.WriteData(array, array.Length);
							}
							else
							{
								// Shared-string cell: a 10-byte body of row, column, XF and the
								// 4-byte table index.
								dosCell.WriteShort(253);
								dosCell.WriteShort(10);
								dosCell.WriteUShort((ushort)rowIdx);
								dosCell.WriteShort((short)colIdx);
								dosCell.WriteShort((short)xfIndex);
								if (cellData.IsPh && refString.IsPhoneticText)
								{
									PhoneticString phoneticString = (PhoneticString)cellData.Value;
									// Font and option come only from the first phonetic cell;
									// later cells add only their areas.
									if (_PhoneticInfo == null)
									{
										_PhoneticInfo = new PhoneticInfo();
										_PhoneticInfo.FontId = phoneticString.FontId;
										_PhoneticInfo.Option = phoneticString.Option;
									}
									if (_PhoneticInfo.Sqref.Count < 8192)
									{
										CellArea value = new CellArea
										{
											StartRow = rowIdx,
											EndRow = rowIdx,
											StartColumn = colIdx,
											EndColumn = colIdx
										};
										_PhoneticInfo.Sqref.Add(value);
									}
								}
								dosCell.WriteInt(sstIndex);
							}
							break;
						}
						case RawCellValueType.Bool:
							// Boolean, error and Meta cells share one record with an 8-byte body
							// whose last byte is 0 for a boolean and 1 otherwise.
							dosCell.WriteShort(517);
							dosCell.WriteShort(8);
							dosCell.WriteUShort((ushort)rowIdx);
							dosCell.WriteShort((short)colIdx);
							dosCell.WriteShort((short)xfIndex);
							dosCell.WriteByte((byte)((bool)cellData.Value ? 1 : 0));
							dosCell.WriteByte(0);
							break;
						case RawCellValueType.Error:
							dosCell.WriteShort(517);
							dosCell.WriteShort(8);
							dosCell.WriteUShort((ushort)rowIdx);
							dosCell.WriteShort((short)colIdx);
							dosCell.WriteShort((short)xfIndex);
							dosCell.WriteByte((byte)cellData.Value);
							dosCell.WriteByte(1);
							break;
						case RawCellValueType.Meta:
							dosCell.WriteShort(517);
							dosCell.WriteShort(8);
							dosCell.WriteUShort((ushort)rowIdx);
							dosCell.WriteShort((short)colIdx);
							dosCell.WriteShort((short)xfIndex);
							dosCell.WriteByte(15);
							dosCell.WriteByte(1);
							break;
						case RawCellValueType.Null:
							colXFs.Add(xfIndex);
							break;
						case RawCellValueType.Formula:
						{
							FormulaCell formulaCell = (FormulaCell)cellData.Value;
							// A formula without a binary form writes no record, though endCol
							// still moves past its column.
							if (formulaCell.BinaryFormula == null)
							{
								break;
							}
							FormulaRecord formulaRecord = new FormulaRecord(formulaCell.BinaryFormula);
							// Starts from the workbook's calc option, adds 1 for volatile formulas
							// and adds 8 for cells in a shared formula.
							byte calcFlags = _sheet.InnerWorkbook.m_settings.InnerFormulaSettings.CellCalcOption;
							if (formulaCell.IsVolatile)
							{
								calcFlags = (byte)(calcFlags | 1u);
							}
							if (formulaCell.IsInSharedFormula(true))
							{
								calcFlags = (byte)(calcFlags | 8u);
							}
							formulaRecord.SetInfo((ushort)rowIdx, (byte)colIdx, (ushort)xfIndex, formulaCell.RawType, formulaCell.Value, calcFlags);
							formulaRecord.WriteRecord(dosCell);
							// The header cell of an array or shared formula is followed by the
							// record for that range; a table header cell is followed by its table
							// record.
							if (formulaCell.IsExpFormulaHeader)
							{
								if (formulaCell.IsInArrayFormula)
								{
									ArrayRecord arrayRecord = new ArrayRecord();
									arrayRecord.SetArrayFormula((FormulaCellExp)formulaCell);
									arrayRecord.WriteRecord(dosCell);
								}
								else
								{
									SHRFMLARecord sHRFMLARecord = new SHRFMLARecord();
									sHRFMLARecord.SetSharedFormumla((FormulaCellExp)formulaCell);
									sHRFMLARecord.WriteRecord(dosCell);
								}
							}
							else if (formulaCell.IsTableFormulaHeader)
							{
								TableRecord tableRecord = new TableRecord((FormulaCellTable)formulaCell);
								tableRecord.WriteRecord(dosCell);
							}
							// A cached string result follows the formula in its own record.
							if (formulaCell.RawType == RawCellValueType.String)
							{
								StringRecord stringRecord = new StringRecord((string)formulaCell.Value);
								stringRecord.WriteRecord(dosCell);
							}
							break;
						}
						}
						// One past the last handled column; it is used both to spot gaps and as
						// the exclusive end of pending runs.
						endCol = colIdx + 1;
						cellData = dataWrapper.NextCell();
					}
					while (cellData != null);
					if (colValues.Count > 0)
					{
						WriteRKValues(dosCell, colValues, colXFs, rowIdx, endCol);
					}
					else if (colXFs.Count > 0)
					{
						WriteBLANKValues(dosCell, colXFs, rowIdx, endCol);
					}
				}
				RowRecord rowRecord = new RowRecord();
				// startCol and endCol stay 0 for a row without cells.
				rowRecord.SetRow(rowProperties2, startCol, endCol);
				// The first row of a block records the block's start position in dosFinal, the
				// size of its own row record, and 0 as its first cell offset.
				if (positionList.Count < 1)
				{
					positionList.Add((uint)dosFinal.GetCurStreamPos());
					long position = dosRowRecs.Position;
					rowRecord.WriteRecord(dosRowRecs);
					positionList.Add((uint)(dosRowRecs.Position - position));
					positionList.Add(0u);
				}
				else
				{
					rowRecord.WriteRecord(dosRowRecs);
				}
				// Only rows with cells update the bounds and append the end of their cells in
				// msCell, which is where the next row's cells start.
				if (endCol > 0)
				{
					if (endCol > _lastCol)
					{
						_lastCol = endCol;
					}
					if (_firstRow < 0)
					{
						_firstRow = rowIdx;
					}
					_lastRow = rowIdx;
					positionList.Add((uint)msCell.Position);
				}
				next = dataWrapper.NextRow();
			}
			while (next != null);
			// After a finished pass the last block is flushed; with no cell written the bounds
			// become 0, otherwise _lastRow becomes exclusive.
			if (!interruptMonitor.CheckInterrupt())
			{
				WriteDBCell(positionList, msCell, msRowRecs, dosFinal, curStreamPos);
				if (_firstRow < 0)
				{
					_firstRow = 0;
					_firstCol = 0;
				}
				else
				{
					_lastRow++;
				}
			}
		}

		/// <summary>
		/// Writes the block's row records, then its cell records, then its index record into
		/// dosFinal, and clears the buffers. The second list entry becomes the first row record's
		/// size minus all row-record bytes of the block (20 - 60 = -40, stored as a wrapped uint).
		/// Without cells only the first two entries remain; otherwise the last entry, the end of
		/// the last row's cells, is dropped. An empty list, as for empty blocks, still writes an
		/// index record.
		/// </summary>
		private void WriteDBCell(ArrayList positionList, MemoryStream msCell, MemoryStream msRowRecs, DataOutStream dosFinal, int basePos)
		{
			if (positionList.Count > 0)
			{
				positionList[1] = (uint)((long)(uint)positionList[1] - msRowRecs.Position);
				if (msCell.Length < 1)
				{
					positionList.RemoveRange(2, positionList.Count - 2);
				}
				else
				{
					positionList.RemoveAt(positionList.Count - 1);
				}
				Stream baseStream = dosFinal.BaseStream;
				msRowRecs.WriteTo(baseStream);
				msRowRecs.SetLength(0L);
				msCell.WriteTo(baseStream);
				msCell.SetLength(0L);
			}
			_dbcellPosList.Add((int)dosFinal.GetCurStreamPos() - basePos);
			DBCellRecord dBCellRecord = new DBCellRecord();
			dBCellRecord.PositionList = positionList;
			dBCellRecord.WriteRecord(dosFinal);
			positionList.Clear();
		}

		/// <summary>
		/// Writes the pending RK run ending before colIdx, as a single-value record for one cell or
		/// as one combined record otherwise, and then empties both lists. Example: 3 values with
		/// colIdx 7 start at column 4, giving a body of 6 + 6*3 = 24 bytes with last column 6.
		/// </summary>
		private void WriteRKValues(DataOutStream dosCell, IntArrayList listCellValue, IntArrayList listXF, int rowIdx, int colIdx)
		{
			int count = listCellValue.Count;
			colIdx -= count;
			if (count == 1)
			{
				dosCell.WriteShort(638);
				dosCell.WriteShort(10);
				dosCell.WriteUShort((ushort)rowIdx);
				dosCell.WriteShort((short)colIdx);
				dosCell.WriteShort((short)listXF[0]);
				dosCell.WriteInt(listCellValue[0]);
			}
			else
			{
				dosCell.WriteShort(189);
				dosCell.WriteShort((short)(6 + 6 * count));
				dosCell.WriteUShort((ushort)rowIdx);
				dosCell.WriteShort((short)colIdx);
				for (int i = 0; i < count; i++)
				{
					dosCell.WriteShort((short)listXF[i]);
					dosCell.WriteInt(listCellValue[i]);
					colIdx++;
				}
				dosCell.WriteShort((short)(colIdx - 1));
			}
			listCellValue.Reset();
			listXF.Reset();
		}

		/// <summary>
		/// Same scheme for blank runs with XFs only. Example: 4 blanks ending before column 10
		/// start at column 6, giving a body of 6 + 2*4 = 14 bytes with last column 9; a single
		/// blank gets a 6-byte body.
		/// </summary>
		private void WriteBLANKValues(DataOutStream dosCell, IntArrayList listXF, int rowIdx, int colIdx)
		{
			int count = listXF.Count;
			colIdx -= count;
			if (count == 1)
			{
				dosCell.WriteShort(513);
				dosCell.WriteShort(6);
				dosCell.WriteUShort((ushort)rowIdx);
				dosCell.WriteShort((short)colIdx);
				dosCell.WriteShort((short)listXF[0]);
			}
			else
			{
				dosCell.WriteShort(190);
				dosCell.WriteShort((short)(6 + 2 * count));
				dosCell.WriteUShort((ushort)rowIdx);
				dosCell.WriteShort((short)colIdx);
				for (int i = 0; i < count; i++)
				{
					dosCell.WriteShort((short)listXF[i]);
					colIdx++;
				}
				dosCell.WriteShort((short)(colIdx - 1));
			}
			listXF.Reset();
		}
	}
}
