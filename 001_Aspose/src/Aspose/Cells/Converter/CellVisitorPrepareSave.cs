/*
 * Prepares a workbook's cells before saving. The constructor decides from the save format and the
 * workbook's pools whether strings must be gathered, styles condensed, or row border flags
 * recomputed. VisitCells then walks every sheet's columns, rows and cells and applies those steps
 * in one pass. Each step reads and writes shared per-row state: the current row, its XF, its
 * border bits and the previous row. When strings were gathered, a second pass rewrites the string
 * indexes that the shared string pool's Rebuild moved. The border results come back as per-sheet
 * thick top and bottom arrays in a GlobalExpData.
 */
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;

namespace Aspose.Cells.Converter
{
	internal class CellVisitorPrepareSave : ICellVisitor
	{
		internal CellVisitorPrepareSave(Workbook mWorkbook, SaveOptions opts)
		{
			this.mWorkbook = mWorkbook;
			WorksheetCollection worksheets = mWorkbook.Worksheets;
			bool flag;
			if (worksheets.StylePool.IsBuiltIn)
			{
				flag = true;
				this.mXfPool = (XfCollection)mWorkbook.Worksheets.StylePool;
			}
			else
			{
				flag = false;
				this.mXfPool = null;
			}
			bool flag2;
			if (worksheets.StringTable.IsBuiltIn)
			{
				flag2 = true;
				this.mStrPool = (StringPool)worksheets.StringTable;
			}
			else
			{
				flag2 = false;
				this.mStrPool = null;
			}
			this._richTextMap = new Hashtable();
			// Zero-based last row index and last column index for the target format; only
			// Excel97To2003 lowers them, to 65535 and 255.
			int num = 1048575;
			int num2 = 16383;
			this.mSaveFormat = opts.SaveFormat;
			bool flag3 = false;
			bool flag4 = false;
			switch (this.mSaveFormat)
			{
				case SaveFormat.Xlsx:
				case SaveFormat.Xlsm:
				case SaveFormat.Xltx:
				case SaveFormat.Xltm:
				case SaveFormat.Xlsb:
					// The style pool is cleaned up only when it is the built-in XfCollection, and
					// the pool is condensed only if that cleanup removed at least one entry.
					if (flag)
					{
						flag3 = true;
						flag4 = (this.mXfPool.CleanUp(opts.ThresholdForStyleCleanup, StyleCleanupStrategy.RemoveLeast) > 0);
					}
					// For the Open XML and binary formats, each defined name's internal text has
					// every U+0015 character replaced with an underscore.
					foreach (Name name in worksheets.m_Names)
					{
						if (name.GetInternalText() != null)
						{
							name.SetInternalText(name.GetInternalText().Replace(new string('\u0015', 1), new string('_', 1)));
						}
					}
					break;
				case SaveFormat.Excel97To2003:
					num = 65535;
					num2 = 255;
					if (flag)
					{
						flag3 = true;
						flag4 = (this.mXfPool.CleanUp(opts.ThresholdForStyleCleanup, StyleCleanupStrategy.RemoveLeast) > 0);
					}
					break;
				case SaveFormat.Html:
				case SaveFormat.MHtml:
					break;
				case SaveFormat.Csv:
				case SaveFormat.Tsv:
				case SaveFormat.Pdf:
				case SaveFormat.Xps:
				case SaveFormat.Tiff:
				case SaveFormat.Svg:
				case SaveFormat.Dif:
				case SaveFormat.Pcl:
					// These output formats never gather strings, whatever the string table
					// supports.
					flag2 = false;
					break;
				default:
					// Other formats skip the cleanup and do no row border work, but they still
					// condense a built-in style pool.
					if (flag)
					{
						flag4 = true;
					}
					break;
			}
			this.MaxRowIndex = num;
			this.MaxColCount = num2 + 1;
			// If the pool itself does not ask for gathering, strings are still gathered when any
			// sheet preserves strings, because those sheets turn cell values into pooled strings.
			if (flag2 && !this.mStrPool.NeedGather)
			{
				flag2 = false;
				for (int i = this.mWorkbook.Worksheets.Count - 1; i > -1; i--)
				{
					if (this.mWorkbook.Worksheets[i].Cells.PreserveString)
					{
						flag2 = true;
						break;
					}
				}
			}
			if (flag2)
			{
				this.mGatherString = true;
				// mStrUsed counts uses per pool index, and mStrIndexes maps each old index to its
				// new one, starting as the identity mapping.
				this.mStrUsed = new int[this.mStrPool.CeilingSST];
				this.mStrIndexes = new int[this.mStrUsed.Length];
				for (int x = 0; x < this.mStrIndexes.Length; x++)
				{
					this.mStrIndexes[x] = x;
				}
			}
			else
			{
				this.mGatherString = false;
				this.mStrUsed = null;
			}
			if (flag4)
			{
				// A null map means there is nothing to condense. Otherwise entry 0 holds the
				// limit, and any XF above that limit is replaced through the map. For example,
				// with mXfMap[0] = 20, XF 25 becomes mXfMap[25] while XF 20 is kept.
				this.mXfMap = this.mXfPool.Condense();
				if (this.mXfMap == null)
				{
					this.mCondenseStylePool = false;
					this.mXfLimit = 32768;
				}
				else
				{
					this.mCondenseStylePool = true;
					this.mXfLimit = this.mXfMap[0];
				}
			}
			else
			{
				this.mXfMap = null;
				this.mXfLimit = 32768;
				this.mCondenseStylePool = false;
			}
			bool flag5 = false;
			if (flag3)
			{
				this.mBorderFlags = this.mXfPool.CheckRowBorder();
				if (this.mBorderFlags == null)
				{
					this.mUpdateRowBorder = false;
					this.mDefaultBorderFlag = 0;
				}
				else
				{
					this.mUpdateRowBorder = true;
					// A zero entry 0 means border bits differ per style, so rows and cells need
					// their own flags (mDiffBorder), and the default is taken from entry 15
					// instead.
					byte b = this.mBorderFlags[0];
					if (b == 0)
					{
						flag5 = true;
						b = this.mBorderFlags[15];
					}
					this.mDefaultBorderFlag = this.RebuildAdjencentBorder((int)b);
				}
			}
			else
			{
				this.mBorderFlags = null;
				this.mUpdateRowBorder = false;
				this.mDefaultBorderFlag = 0;
			}
			this.mDiffBorder = flag5;
		}

		private readonly CellData mDataBuffer = new CellData();

		private readonly int MaxRowIndex;

		private readonly int MaxColCount;

		[CXXRawPointerMember]
		private readonly Workbook mWorkbook;

		[CXXRawPointerMember]
		private readonly XfCollection mXfPool;

		private readonly SaveFormat mSaveFormat;

		[CXXRawPointerMember]
		private readonly StringPool mStrPool;

		private readonly bool mUpdateRowBorder;

		/// <summary>
		/// True only when row border updating is on and mBorderFlags[0] was zero. Each place that
		/// indexes mBorderFlags under this flag relies on that.
		/// </summary>
		private readonly bool mDiffBorder;

		private readonly int mDefaultBorderFlag;

		private readonly byte[] mBorderFlags;

		private readonly bool mCondenseStylePool;

		private readonly int[] mXfMap;

		private readonly int mXfLimit;

		private readonly bool mGatherString;

		private readonly int[] mStrUsed;

		/// <summary>
		/// Not readonly: VisitCells enlarges it when the pool grows past its size at construction.
		/// </summary>
		private int[] mStrIndexes;

		[CXXRawPointerMember]
		private Cells mCells;

		private bool mPreserveString;

		private bool mNoTopCol;

		private bool mNoBottomCol;

		private AbstractRow mRowData;

		private AbstractRow mPrevRowData;

		private int mPosition;

		private int mRowXf;

		/// <summary>
		/// Bits 1 and 2 belong to the current row, and bits 4 and 8 are carried from the previous
		/// row by the shift in StartRow. Only the low four bits are tested.
		/// </summary>
		private int mRowBorderFlag;

		private int mRowIdx;

		private int mCellXf;

		/// <summary>
		/// True until the current row's XF has been looked up, so that Row.GetRowXfIndex runs at
		/// most once per row.
		/// </summary>
		private bool mInitRowXf = true;

		/// <summary>
		/// Shared by every GatherFormatRuns call across all sheets of this save.
		/// </summary>
		private Hashtable _richTextMap;

		public bool NeedVisit => mGatherString || mUpdateRowBorder || mCondenseStylePool;

		/// <summary>
		/// Entry point for an external row walk. StartRow runs only when the row object changes, so
		/// a run of positions in one row shares one row state. This path does not call EndRow.
		/// </summary>
		public bool Visit(AbstractRow rowData, int position)
		{
			if (mRowData != rowData)
			{
				mRowData = rowData;
				StartRow();
			}
			mPosition = position;
			Visit();
			return false;
		}

		internal GlobalExpData VisitCells()
		{
			GlobalExpData globalExpData = null;
			// Returns null without walking anything when no step is enabled.
			if (!mGatherString && !mCondenseStylePool && !mUpdateRowBorder)
			{
				return null;
			}
			// Sheets are walked from last to first, and per-sheet state is reset at the start of
			// each one.
			for (int num = mWorkbook.Worksheets.Count - 1; num > -1; num--)
			{
				mCells = mWorkbook.Worksheets[num].Cells;
				mPreserveString = mCells.PreserveString;
				if (mUpdateRowBorder)
				{
					// A sheet's default column border sets mNoTopCol and mNoBottomCol.
					// ProcessColumn can clear them further, and the results decide the sheet's
					// SheetsThickTop and SheetsThickBottom entries.
					mNoTopCol = (mDefaultBorderFlag & 3) == 0;
					mNoBottomCol = (mDefaultBorderFlag & 0xC) == 0;
					mRowBorderFlag = mDefaultBorderFlag;
				}
				if (mCondenseStylePool || mDiffBorder)
				{
					ColumnCollection columns = mCells.Columns;
					if (columns.m_DefColInfo != null)
					{
						ProcessColumn(columns.m_DefColInfo);
					}
					for (int num2 = columns.Count - 1; num2 > -1; num2--)
					{
						ProcessColumn(columns.GetColumnByIndex(num2));
					}
				}
				if (mUpdateRowBorder)
				{
					if (!mNoTopCol)
					{
						if (globalExpData == null)
						{
							// The result object and each of its two arrays are created lazily, on
							// the first sheet that needs them, and then shared by later sheets.
							globalExpData = new GlobalExpData(mWorkbook, mSaveFormat);
							globalExpData.SheetsThickTop = new bool[globalExpData.SheetCount];
							PalArrayUtil.Fill(globalExpData.SheetsThickTop, 0, globalExpData.SheetCount, defval: false);
						}
						else if (globalExpData.SheetsThickTop == null)
						{
							globalExpData.SheetsThickTop = new bool[globalExpData.SheetCount];
							PalArrayUtil.Fill(globalExpData.SheetsThickTop, 0, globalExpData.SheetCount, defval: false);
						}
						globalExpData.SheetsThickTop[num] = true;
					}
					if (!mNoBottomCol)
					{
						if (globalExpData == null)
						{
							globalExpData = new GlobalExpData(mWorkbook, mSaveFormat);
							globalExpData.SheetsThickBottom = new bool[globalExpData.SheetCount];
							PalArrayUtil.Fill(globalExpData.SheetsThickBottom, 0, globalExpData.SheetCount, defval: false);
						}
						else if (globalExpData.SheetsThickBottom == null)
						{
							globalExpData.SheetsThickBottom = new bool[globalExpData.SheetCount];
							PalArrayUtil.Fill(globalExpData.SheetsThickBottom, 0, globalExpData.SheetCount, defval: false);
						}
						globalExpData.SheetsThickBottom[num] = true;
					}
				}
				if (mGatherString || mUpdateRowBorder)
				{
					// A fixed column style accessor is installed for the row walk and restored
					// after it.
					mCells.ColumnStyleAccessor = new ColumnStyleAccessorImmutable(mCells, -1, -1);
				}
				AbstractRowCollection rowsData = mCells.RowsData;
				IPositionEnumerator positionEnumerator = rowsData.GetPositionEnumerator();
				mRowIdx = -1;
				while (true)
				{
					mPosition = positionEnumerator.MoveNext();
					if (mPosition < 0)
					{
						break;
					}
					// Each row gets StartRow, then a Visit per cell position, then EndRow. This
					// order lets EndRow use the bits gathered from the row and its cells.
					mRowData = rowsData.GetRowByPosition(mPosition, isInc: true);
					StartRow();
					if (mRowData.Count > 0)
					{
						IPositionEnumerator positionEnumerator2 = mRowData.GetPositionEnumerator();
						while (true)
						{
							mPosition = positionEnumerator2.MoveNext();
							if (mPosition < 0)
							{
								break;
							}
							Visit();
						}
					}
					EndRow();
				}
				if (mUpdateRowBorder)
				{
					mCells.RecoverColumnStyleAccessor();
					// After the last row, if that row has no own bottom bit (2) but the default
					// has bit 1, its bottom border is set. This happens only when the row is below
					// the sheet's last possible row index.
					if ((mRowBorderFlag & 2) == 0 && (mDefaultBorderFlag & 1) != 0 && mRowIdx > -1 && mRowIdx < MaxRowIndex)
					{
						mPrevRowData.SetRowOption(1, RowProperties.SetThickOrMediumBottomBorder(mPrevRowData.GetRowOption(1), on: true));
					}
				}
				else if (mGatherString)
				{
					mCells.RecoverColumnStyleAccessor();
				}
			}
			if (!mGatherString)
			{
				return globalExpData;
			}
			// AddString in Visit can grow the pool beyond its size at construction, so the index
			// map is reallocated to match before Rebuild fills it.
			if (mStrPool.CeilingSST != mStrIndexes.Length)
			{
				mStrIndexes = new int[mStrPool.CeilingSST];
			}
			// The value returned by Rebuild is used as a count of cell updates still to do. The
			// second pass stops as soon as that count reaches zero.
			int num3 = mStrPool.Rebuild(mStrUsed, mStrIndexes, null);
			if (num3 > 0)
			{
				for (int num4 = mWorkbook.Worksheets.Count - 1; num4 > -1; num4--)
				{
					mCells = mWorkbook.Worksheets[num4].Cells;
					AbstractRowCollection rowsData2 = mCells.RowsData;
					IPositionEnumerator positionEnumerator3 = rowsData2.GetPositionEnumerator();
					int position;
					while (true)
					{
						position = positionEnumerator3.MoveNext();
						if (position < 0)
						{
							break;
						}
						AbstractRow rowData = rowsData2.GetRowByPosition(position, isInc: true);
						// Rows holding pooled strings were already given RefString values during
						// Visit, so only rows that store plain indexes are remapped here.
						if (rowData.Count <= 0 || rowData.HasPooledString)
						{
							continue;
						}
						IPositionEnumerator positionEnumerator4 = rowData.GetPositionEnumerator();
						while (true)
						{
							position = positionEnumerator4.MoveNext();
							if (position < 0)
							{
								break;
							}
							if (rowData.GetTypeByPosition(position) != RawCellValueType.String)
							{
								continue;
							}
							int valueIndexByPosition = rowData.GetValueIndexByPosition(position);
							if (valueIndexByPosition != mStrIndexes[valueIndexByPosition])
							{
								rowData.UpdateValueIndexByPosition(position, mStrIndexes[valueIndexByPosition]);
								num3--;
								if (num3 == 0)
								{
									break;
								}
							}
						}
						if (num3 == 0)
						{
							break;
						}
					}
				}
			}
			return globalExpData;
		}

		private void ProcessColumn(Column c)
		{
			int num = c.XFIndex;
			// Column XFs above the limit are replaced in place through the condense map.
			if (mCondenseStylePool && num > mXfLimit)
			{
				num = mXfMap[num];
				c.XFIndex = num;
			}
			if (!mUpdateRowBorder || num <= -1)
			{
				return;
			}
			if (num < mBorderFlags.Length)
			{
				// With an XF whose flag is 1, the rebuilt value is 13, which clears mNoTopCol (13
				// & 5 = 5) and mNoBottomCol (13 & 10 = 8).
				int num2 = RebuildAdjencentBorder(mBorderFlags[num]);
				if (mNoTopCol)
				{
					mNoTopCol = (num2 & 5) == 0;
				}
				if (mNoBottomCol)
				{
					mNoBottomCol = (num2 & 0xA) == 0;
				}
			}
			else if (PalDebugUtil.DebugEnabled())
			{
				PalDebugUtil.Debug("Column[" + PalFormatter.IntToStr(c.Index) + "].XF(" + PalFormatter.IntToStr(num) + ") exceeds style pool's size(" + PalFormatter.IntToStr(mBorderFlags.Length) + ")");
			}
		}

		private void StartRow()
		{
			// Resets the per-row XF cache. When condensing, the row's own XF is read and remapped
			// at once.
			mRowXf = -1;
			mInitRowXf = true;
			if (mCondenseStylePool)
			{
				mRowXf = mRowData.RowXfIndex;
				mInitRowXf = false;
				if (mRowXf > mXfLimit)
				{
					mRowXf = mXfMap[mRowXf];
					mRowData.RowXfIndex = mRowXf;
				}
			}
			if (!mDiffBorder)
			{
				return;
			}
			// For a row directly after the previous one, the shift moves the previous row's bits 1
			// and 2 to 4 and 8. After a gap, the row starts from the default flag.
			if (mRowData.RowIndex == mRowIdx + 1)
			{
				mRowIdx++;
				mRowBorderFlag <<= 2;
			}
			else
			{
				mRowIdx = mRowData.RowIndex;
				mPrevRowData = null;
				if (mDefaultBorderFlag != 0)
				{
					// A row that stores a cell in every column gets nothing from column defaults.
					// Otherwise it keeps only bits 4 and 8 of the default. For example, a default
					// of 13 gives 12.
					if (mRowData.Count == MaxColCount)
					{
						mRowBorderFlag = 0;
					}
					else
					{
						mRowBorderFlag = mDefaultBorderFlag;
						mRowBorderFlag &= 12;
						if ((mDefaultBorderFlag & 4) == 0 && mRowIdx > 0 && (mDefaultBorderFlag & 1) != 0)
						{
							mRowBorderFlag |= 12;
						}
					}
				}
				else
				{
					mRowBorderFlag = 0;
				}
			}
			// Once all four low bits are set, no style can add more, so the row XF lookup is
			// skipped.
			if ((mRowBorderFlag & 0xF) == 15)
			{
				return;
			}
			if (mInitRowXf)
			{
				mRowXf = Row.GetRowXfIndex(mRowData);
				mInitRowXf = false;
			}
			// A row with no XF of its own contributes the bits of entry 15.
			if (mRowXf < 0)
			{
				BuildBorderFlag(15);
			}
			else if (mRowXf < mBorderFlags.Length)
			{
				BuildBorderFlag(mRowXf);
			}
			else if (PalDebugUtil.DebugEnabled())
			{
				PalDebugUtil.Debug("Row[" + PalFormatter.IntToStr(mRowIdx) + "].XF(" + PalFormatter.IntToStr(mRowXf) + ") exceeds style pool's size(" + PalFormatter.IntToStr(mBorderFlags.Length) + ")");
			}
		}

		private void EndRow()
		{
			if (mUpdateRowBorder)
			{
				byte rowOption;
				// Bit 8 means the current row marks a bottom border on the row above. That row is
				// updated only if it was the directly preceding row, because a gap sets
				// mPrevRowData to null.
				if ((mRowBorderFlag & 8) != 0 && mPrevRowData != null)
				{
					rowOption = mPrevRowData.GetRowOption(1);
					if (!RowProperties.GetThickOrMediumBottomBorder(rowOption))
					{
						mPrevRowData.SetRowOption(1, RowProperties.SetThickOrMediumBottomBorder(rowOption, on: true));
					}
				}
				// Border bits are always cleared first and then written back only when bit 4 or
				// bit 2 is set. The row option is stored only in that case.
				rowOption = RowProperties.ClearBorderFlags(mRowData.GetRowOption(1));
				if ((mRowBorderFlag & 6) != 0)
				{
					rowOption = RowProperties.SetThickTopBorder(rowOption, (mRowBorderFlag & 4) != 0);
					rowOption = RowProperties.SetThickOrMediumBottomBorder(rowOption, (mRowBorderFlag & 2) != 0);
					mRowData.SetRowOption(1, rowOption);
				}
				mPrevRowData = mRowData;
			}
		}

		/// <summary>
		/// Handles the cell at mPosition in mRowData. Strings are counted and remapped, their rich
		/// text runs are gathered, and condensed XFs and border bits are applied along the way.
		/// </summary>
		private void Visit()
		{
			mCellXf = -1;
			if (mGatherString)
			{
				switch (mRowData.GetTypeByPosition(mPosition))
				{
					case RawCellValueType.String:
					{
						CellData cellData = null;
						int num2;
						bool flag;
						if (mCondenseStylePool || mDiffBorder)
						{
							// The cell is read once into the shared buffer, so that its XF can be
							// remapped and its border bits added before its string index is taken.
							cellData = mRowData.ToCellData(mPosition, mDataBuffer, 7);
							mCellXf = cellData.XfIndex;
							flag = false;
							if (mCondenseStylePool && mCellXf > mXfLimit)
							{
								mCellXf = mXfMap[mCellXf];
								cellData.XfIndex = mCellXf;
								flag = true;
							}
							if (mDiffBorder && (mRowBorderFlag & 0xF) != 15)
							{
								if (mCellXf < 0)
								{
									InheritedCellXF(cellData.Column);
								}
								if (mCellXf < mBorderFlags.Length)
								{
									BuildBorderFlag(mCellXf);
								}
								else if (PalDebugUtil.DebugEnabled())
								{
									PalDebugUtil.Debug("Cell[" + PalFormatter.IntToStr(mRowIdx) + "," + PalFormatter.IntToStr(cellData.Column) + "].XF(" + PalFormatter.IntToStr(mCellXf) + ") exceeds style pool's size(" + PalFormatter.IntToStr(mBorderFlags.Length) + ")");
								}
							}
							num2 = ((cellData.Value == null) ? mRowData.GetValueIndexByPosition(mPosition) : ((RefString)cellData.Value).Index);
						}
						else
						{
							num2 = mRowData.GetValueIndexByPosition(mPosition);
							flag = false;
						}
						// The cell's stored index goes through mStrIndexes, so a string that an
						// earlier cell already remapped resolves to its new entry.
						RefString refString = mStrPool.m_Table[mStrIndexes[num2]];
						if (refString.IsRichText)
						{
							RichText richText = (RichText)refString;
							if (!richText.IsGathered)
							{
								// Rich text runs are gathered once per rich string. The font comes
								// from the effective XF: the cell's own XF, else the row's, else
								// the column's, else 15.
								if (cellData == null)
								{
									mCellXf = mRowData.GetXfIndexByPosition(mPosition);
								}
								if (mCellXf < 0)
								{
									if (mInitRowXf)
									{
										mRowXf = Row.GetRowXfIndex(mRowData);
										mInitRowXf = false;
									}
									if (mRowXf < 0)
									{
										mCellXf = mCells.GetColumnXF((cellData == null) ? mRowData.GetIdByPosition(mPosition) : cellData.Column);
										if (mCellXf < 0)
										{
											mCellXf = 15;
										}
									}
									else
									{
										mCellXf = mRowXf;
									}
								}
								refString = mStrPool.GatherFormatRuns(richText, mXfPool[mCellXf].Font, mWorkbook.Worksheets, mSaveFormat, _richTextMap);
							}
						}
						// If gathering returned a different entry, the cell is written back
						// according to how the row stores strings, and the old index is recorded
						// as mapping to the new one.
						if (refString.Index != num2)
						{
							// When both the XF and the value changed, UpdateCellData writes both
							// and clears flag, so the separate XF update below is skipped.
							if (flag)
							{
								cellData.Value = refString;
								mRowData.UpdateCellData(mPosition, cellData, 6);
								flag = false;
							}
							else if (mRowData.HasPooledString)
							{
								if (cellData != null)
								{
									cellData.Value = refString;
									mRowData.UpdateValueByPosition(mPosition, cellData);
								}
								else
								{
									mDataBuffer.RawType = RawCellValueType.String;
									mDataBuffer.Value = refString;
									mRowData.UpdateValueByPosition(mPosition, mDataBuffer);
								}
							}
							else
							{
								mRowData.UpdateValueIndexByPosition(mPosition, refString.Index);
							}
							mStrIndexes[num2] = refString.Index;
						}
						if (flag)
						{
							mRowData.UpdateXfIndexByPosition(mPosition, cellData.XfIndex);
						}
						// Each use of a pool entry is counted here, and Rebuild later receives
						// these counts.
						mStrUsed[refString.Index]++;
						break;
					}
					case RawCellValueType.Null:
					case RawCellValueType.Error:
						ProcessXF();
						break;
					default:
						// Preserve-string sheets turn every other value into its displayed text,
						// styled by the cell's effective XF, and store it as a pooled string.
						if (mPreserveString)
						{
							CellData cellData2 = mRowData.ToCellData(mPosition, mDataBuffer, 7);
							mCellXf = cellData2.XfIndex;
							bool flag2 = false;
							if (mCellXf < 0)
							{
								InheritedCellXF(cellData2.Column);
							}
							else if (mCondenseStylePool && mCellXf > mXfLimit)
							{
								mCellXf = mXfMap[mCellXf];
								cellData2.XfIndex = mCellXf;
								flag2 = true;
							}
							if (mDiffBorder && (mRowBorderFlag & 0xF) != 15)
							{
								if (mCellXf < mBorderFlags.Length)
								{
									BuildBorderFlag(mCellXf);
								}
								else if (PalDebugUtil.DebugEnabled())
								{
									PalDebugUtil.Debug("Cell[" + PalFormatter.IntToStr(mRowIdx) + "," + PalFormatter.IntToStr(cellData2.Column) + "].XF(" + PalFormatter.IntToStr(mCellXf) + ") exceeds style pool's size(" + PalFormatter.IntToStr(mBorderFlags.Length) + ")");
								}
							}
							Style style = mXfPool[mCellXf];
							RefString refString2 = mStrPool.AddString(Cell.GetStringValue(mCells, style, cellData2));
							// A newly added string can lie beyond the counting array's range, so
							// its use is counted only when its index fits.
							if (refString2.Index < mStrUsed.Length)
							{
								mStrUsed[refString2.Index]++;
							}
							// A formula cell loses its formula pool entry, since the cell now
							// holds a plain string.
							if (cellData2.RawType == RawCellValueType.Formula)
							{
								mCells.FormulaPool.RemoveAt(((FormulaCell)cellData2.Value).Index);
							}
							cellData2.RawType = RawCellValueType.String;
							cellData2.Value = refString2;
							if (flag2)
							{
								mRowData.UpdateCellData(mPosition, cellData2, 6);
							}
							else
							{
								mRowData.UpdateValueByPosition(mPosition, cellData2);
							}
						}
						else
						{
							ProcessXF();
						}
						break;
				}
			}
			else
			{
				ProcessXF();
			}
		}

		/// <summary>
		/// Sets mCellXf for a cell with no XF of its own: the row's XF if it has one, else the
		/// column's, else 15.
		/// </summary>
		private void InheritedCellXF(int column)
		{
			if (mInitRowXf)
			{
				mRowXf = Row.GetRowXfIndex(mRowData);
				mInitRowXf = false;
			}
			if (mRowXf < 0)
			{
				mCellXf = mCells.GetColumnXF(column);
				if (mCellXf < 0)
				{
					mCellXf = 15;
				}
			}
			else
			{
				mCellXf = mRowXf;
			}
		}

		private void ProcessXF()
		{
			// With per-style borders, the cell's effective XF also adds its bits to the row flag.
			// Otherwise only the condense remapping is done.
			if (mDiffBorder)
			{
				CellData cellData = mRowData.ToCellData(mPosition, mDataBuffer, 3);
				mCellXf = cellData.XfIndex;
				if (mCellXf < 0)
				{
					InheritedCellXF(cellData.Column);
				}
				else if (mCondenseStylePool && mCellXf > mXfLimit)
				{
					mCellXf = mXfMap[mCellXf];
					mRowData.UpdateXfIndexByPosition(mPosition, mCellXf);
				}
				if (mCellXf < mBorderFlags.Length)
				{
					BuildBorderFlag(mCellXf);
				}
				else if (PalDebugUtil.DebugEnabled())
				{
					PalDebugUtil.Debug("Cell[" + PalFormatter.IntToStr(mRowIdx) + "," + PalFormatter.IntToStr(cellData.Column) + "].XF(" + PalFormatter.IntToStr(mCellXf) + ") exceeds style pool's size(" + PalFormatter.IntToStr(mBorderFlags.Length) + ")");
				}
			}
			else if (mCondenseStylePool)
			{
				mCellXf = mRowData.GetXfIndexByPosition(mPosition);
				if (mCellXf > mXfLimit)
				{
					mCellXf = mXfMap[mCellXf];
					mRowData.UpdateXfIndexByPosition(mPosition, mCellXf);
				}
			}
		}

		private void BuildBorderFlag(int xf)
		{
			// Bits accumulate with OR, so across a row the flag holds the union of the row, cell
			// and inherited style bits.
			mRowBorderFlag |= mBorderFlags[xf];
		}

		/// <summary>
		/// Adds the implied adjacent bits to a style border flag. Bit 1 adds 4 and 8, so 1 becomes
		/// 13. Otherwise bit 4 adds 1 and 2, so 4 becomes 7.
		/// </summary>
		private int RebuildAdjencentBorder(int flag)
		{
			if ((flag & 1) != 0)
			{
				flag |= 12;
			}
			else if ((flag & 4) != 0)
			{
				flag |= 3;
			}
			return flag;
		}
	}
}
