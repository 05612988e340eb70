/*
 * Evaluates a table formula over a block of cells. A row-by-row visitor walks the area widened by
 * one row above and one column left, turning head-row and head-column cells into input items. It
 * pushes the current column input as a variable cell and calculates each formula cell through the
 * abstract DoCalculate. Formula cells touched meanwhile are backed up per sheet and formula-pool
 * index, stamped with SN, and AfterDoCalculate recovers them after every cell. Calculate installs
 * and restores the cache's table-formula marker and instance around each run, and reloads saved
 * variable cells once Remainder falls below one.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
	internal abstract class CachedTableFormulaResultNoTree : CachedTableFormulaResult
	{
		/// <summary>
		/// Handles four kinds of cell in turn: the corner cell, which may switch on static mode;
		/// head-row cells, which fill mHeadRowItems; each row's head-column cell, which becomes the
		/// pushed column input; and the remaining formula cells, which are calculated. Visit
		/// returns true only for the cell at mIgnoreRow/mIgnoreCol.
		/// </summary>
		private class CachedCellVisitorTableFormula : ICellVisitor
		{
			[CXXRawPointerMember]
			private readonly CachedTableFormulaResultNoTree mParent;
			/// <summary>
			/// Position of the latest visit, read by Calculate to record where a re-entrant run
			/// resumes and by CalculateSingle to decide whether the head column must be re-read.
			/// </summary>
			internal int CurrentRow;
			internal int CurrentCol;
			private readonly CellData mBuffer = new CellData();
			private bool mFirstCell = true;
			private bool mFirstRow = true;
			internal CachedCellVisitorTableFormula(CachedTableFormulaResultNoTree parent)
			{
				CurrentRow = parent.mHeadRowIndex;
				mParent = parent;
			}
			/// <summary>
			/// Copies position and progress flags but takes a fresh buffer, so the copy continues
			/// from where the interrupted walk stopped.
			/// </summary>
			internal CachedCellVisitorTableFormula(CachedTableFormulaResultNoTree.CachedCellVisitorTableFormula src)
			{
				mParent = src.mParent;
				CurrentRow = src.CurrentRow;
				CurrentCol = src.CurrentCol;
				mFirstCell = src.mFirstCell;
				mFirstRow = src.mFirstRow;
			}
			public bool Visit(AbstractRow rowData, int position)
			{
				CellData cellData = rowData.ToCellData(position, mBuffer, 5);
				int rowIndex = rowData.RowIndex;
				CurrentCol = cellData.Column;
				if (rowIndex == mParent.mIgnoreRow && CurrentCol == mParent.mIgnoreCol)
				{
					return true;
				}
				// The first stored cell is the corner only if it sits at the head row and head
				// column; when the corner is absent in a two-input table, mStaticValue is forced
				// on with mHeadTwoItem still the null node. Example: a first cell at head row,
				// head column + 2 clears mFirstCell but keeps mFirstRow, so the head row is still
				// treated as the head row below.
				if (mFirstCell)
				{
					if (rowIndex != mParent.mHeadRowIndex)
					{
						mFirstCell = false;
						mFirstRow = false;
						if (mParent.mTwoInput)
						{
							mParent.mStaticValue = true;
						}
					}
					else
					{
						if (CurrentCol != mParent.mHeadColIndex)
						{
							mFirstCell = false;
							if (mParent.mTwoInput)
							{
								mParent.mStaticValue = true;
							}
						}
					}
					if (mFirstCell)
					{
						if (mParent.mTwoInput)
						{
							mParent.mHeadTwoItem = mParent.BuildItem(rowIndex, cellData);
							mParent.mStaticValue = mParent.mHeadTwoItem.SimpleValue;
						}
						mFirstCell = false;
						return false;
					}
				}
				// Static mode skips the head row and gives every formula cell outside the head
				// column the corner's single value, flagged 2, the flag Calculate and Visit test
				// to skip further work.
				if (mParent.mStaticValue)
				{
					if (mFirstRow)
					{
						if (rowIndex == mParent.mHeadRowIndex)
						{
							return false;
						}
						mFirstRow = false;
					}
					if (CurrentCol != mParent.mHeadColIndex)
					{
						if (cellData.RawType == RawCellValueType.Formula)
						{
							FormulaCell formulaCell = (FormulaCell)cellData.Value;
							formulaCell.SetCalculated(mParent.mRelInfo.ProcessGetSingleValue(mParent.mHeadTwoItem), mParent.mRelInfo);
							formulaCell.CalculationFlag = 2;
						}
						mParent.Remainder--;
					}
					return false;
				}
				if (mFirstRow)
				{
					if (rowIndex == mParent.mHeadRowIndex)
					{
						// Slot is the column's offset from the head column, within the Width + 1
						// slots allocated.
						mParent.mHeadRowItems[CurrentCol - mParent.mHeadColIndex] = mParent.BuildItem(rowIndex, cellData);
						return false;
					}
					mFirstRow = false;
				}
				// Each calculated formula cell bumps SN once; this becomes false only when
				// InitHeadCol has already bumped it for this cell.
				bool updateSN = true;
				if (rowIndex != CurrentRow)
				{
					CurrentRow = rowIndex;
					if (CurrentCol == mParent.mHeadColIndex)
					{
						mParent.mHeadColItem = mParent.BuildItem(rowIndex, cellData);
						if (mParent.mTwoInput || mParent.mColInput)
						{
							if (!mParent.mHeadColItem.SimpleValue)
							{
								mParent.UpdateBackupDataSN();
							}
							mParent.mRelInfo.Cache.PushVariableCell(mParent.mInputKeyCol, mParent.mRelInfo.ProcessGetSingleValue(mParent.mHeadColItem));
						}
						return false;
					}
					// The row's first visited cell is past the head column; with mIgnoreRow set,
					// as Calculate does before a resumed walk, the head-column cell is looked up
					// directly, otherwise the column input becomes the null node.
					if (mParent.mIgnoreRow > -1)
					{
						updateSN = mParent.InitHeadCol(rowData, updateSN);
					}
					else
					{
						mParent.mHeadColItem = FormulaCalcNodeNull.Instance;
						if (mParent.mTwoInput || mParent.mColInput)
						{
							mParent.mRelInfo.Cache.PushVariableCell(mParent.mInputKeyCol, mParent.mHeadColItem);
						}
					}
				}
				if (CurrentCol == mParent.mHeadColIndex)
				{
					return false;
				}
				mParent.Remainder--;
				if (cellData.RawType != RawCellValueType.Formula)
				{
					return false;
				}
				if (updateSN)
				{
					mParent.UpdateBackupDataSN();
				}
				FormulaCell formulaCell2 = (FormulaCell)cellData.Value;
				// Cells already flagged 2 are left alone; others are calculated and then backed-up
				// cells are recovered.
				if (formulaCell2.CalculationFlag != 2)
				{
					mParent.DoCalculate(formulaCell2);
					mParent.AfterDoCalculate(formulaCell2);
				}
				return false;
			}
		}

		/// <summary>
		/// Items from head-row cells by column offset; unfilled slots hold the null node.
		/// </summary>
		internal readonly IFormulaCalcNode[] mHeadRowItems;
		/// <summary>
		/// Indexed by sheet index, then formula-pool index; a sheet's array is allocated on first
		/// use with its pool's CeilingIndex length.
		/// </summary>
		internal FormulaCellBackupData[][] mBackupData;
		/// <summary>
		/// Parallel arrays that RestoreVariables reloads into the variable-cell table; a null
		/// mVarKeys clears HasVariableCells instead.
		/// </summary>
		internal object[] mVarKeys;
		internal object[] mVarVals;
		internal IFormulaCalcNode mHeadColItem;
		internal IFormulaCalcNode mHeadTwoItem;
		internal Hashtable mDependentMapRow;
		internal Hashtable mDependentMapCol;
		private CachedTableFormulaResultNoTree.CachedCellVisitorTableFormula mVisitor;
		/// <summary>
		/// Stamped into new backups and refreshed on existing ones.
		/// </summary>
		protected short SN = 0;
		internal abstract IFormulaCalcNode BuildItem(int rowIndex, CellData data);
		internal abstract void DoCalculate(FormulaCell fc);
		/// <summary>
		/// Called by Calculate while mBackupData is null; the backup methods index it without a
		/// null check. This default does nothing.
		/// </summary>
		internal virtual void InitBackData()
		{
		}
		internal CachedTableFormulaResultNoTree(FormulaCellTable headFormulaCell, FormulaCalcRelInfo relInfo) : base(headFormulaCell, relInfo)
		{
			mVisitor = new CachedTableFormulaResultNoTree.CachedCellVisitorTableFormula(this);
			mHeadRowItems = new IFormulaCalcNode[headFormulaCell.FormulaRange.Width + 1];
			object[] headRowItems = mHeadRowItems;
			PalArrayUtil.Fill(headRowItems, 0, mHeadRowItems.Length, FormulaCalcNodeNull.Instance);
			mHeadColItem = FormulaCalcNodeNull.Instance;
			mHeadTwoItem = FormulaCalcNodeNull.Instance;
		}
		/// <summary>
		/// The area is widened one row up and one column left so the head row and column are
		/// visited too; if that visit leaves fc flagged 2 nothing more is done. A
		/// CalculationDenotationException turns visiting off for all later calls, which then fall
		/// back to CalculateSingle.
		/// </summary>
		internal override void Calculate(FormulaCell fc)
		{
			FormulaRelCache cache = mRelInfo.Cache;
			int tableFormulaStack = cache.TableFormulaStack;
			cache.TableFormulaStack = cache.CellStackSize;
			TableFormulaDataCache tableFormulaCache = cache.TableFormulaCache;
			CachedTableFormulaResult tableFormulaInstance = tableFormulaCache.TableFormulaInstance;
			tableFormulaCache.TableFormulaInstance = this;
			if (mBackupData == null)
			{
				this.InitBackData();
			}
			if (mVisitable)
			{
				CellArea area = CellArea.CreateCellArea(Area);
				area.StartColumn--;
				area.StartRow--;
				try
				{
					mRelInfo.Cells.VisitCellByRow(area, area.StartRow, area.StartColumn, mVisitor, false, false);
				}
				catch (CalculationDenotationException)
				{
					mVisitable = false;
				}
				if (fc.CalculationFlag == 2)
				{
					cache.TableFormulaStack = tableFormulaStack;
					tableFormulaCache.TableFormulaInstance = tableFormulaInstance;
					if (Remainder < 1 && cache.HasVariableCells)
					{
						this.RestoreVariables();
					}
					return;
				}
			}
			try
			{
				// Re-entered while this instance is busy: a copy of mRelInfo is used and the
				// head-column item saved, both restored afterwards. If still visitable, visiting
				// is switched off, the current position becomes the ignore cell and a copied
				// visitor resumes the walk.
				if (mInUsing)
				{
					FormulaCalcRelInfo formulaCalcRelInfo = mRelInfo;
					IFormulaCalcNode formulaCalcNode = mHeadColItem;
					mRelInfo = new FormulaCalcRelInfo(mRelInfo);
					if (mVisitable)
					{
						mVisitable = false;
						mIgnoreRow = mVisitor.CurrentRow;
						mIgnoreCol = mVisitor.CurrentCol;
						mVisitor = new CachedTableFormulaResultNoTree.CachedCellVisitorTableFormula(mVisitor);
						mRelInfo.Cells.VisitCellByRow(Area, Area.EndRow, Area.EndColumn, mVisitor, true, true);
					}
					else
					{
						this.CalculateSingle(fc);
						Remainder--;
					}
					mRelInfo = formulaCalcRelInfo;
					mHeadColItem = formulaCalcNode;
				}
				else
				{
					// Marks the instance busy so a nested Calculate takes the branch above.
					mInUsing = true;
					this.CalculateSingle(fc);
					mInUsing = false;
					Remainder--;
				}
			}
			finally
			{
				cache.TableFormulaStack = tableFormulaStack;
				tableFormulaCache.TableFormulaInstance = tableFormulaInstance;
				if (Remainder < 1 && cache.HasVariableCells)
				{
					this.RestoreVariables();
				}
			}
		}
		internal override bool NeedCheckCalcForVariable
		{
			get
			{
				return true;
			}
		}
		private void RestoreVariables()
		{
			FormulaRelCache cache = mRelInfo.Cache;
			cache.TableFormulaCache.VariableCells.Clear();
			if (mVarKeys == null)
			{
				cache.HasVariableCells = false;
				return;
			}
			object[] array = mVarKeys;
			object[] array2 = mVarVals;
			Hashtable variableCells = cache.TableFormulaCache.VariableCells;
			for (int i = 0; i < array.Length; i++)
			{
				variableCells.Add(array[i], array2[i]);
			}
		}
		/// <summary>
		/// If fc lies on another row than the visitor's, its row's head-column input is read
		/// without bumping SN; otherwise the current item's cache is refreshed and pushed again.
		/// </summary>
		private void CalculateSingle(FormulaCell fc)
		{
			if (mVisitor.CurrentRow != fc.CellRow)
			{
				AbstractRow rowData = mRelInfo.Cells.Rows.CellsAccessor.GetRowData(fc.CellRow);
				this.InitHeadCol(rowData, false);
			}
			else
			{
				mHeadColItem.UpdateCache(mRelInfo, 1);
				mRelInfo.Cache.PushVariableCell(mInputKeyCol, mRelInfo.ProcessGetSingleValue(mHeadColItem));
			}
			DoCalculate(fc);
			AfterDoCalculate(fc);
		}
		/// <summary>
		/// Recalculates, top down, each stack entry from the saved marker minus one down to
		/// circularStart, backing each up first; an existing backup keeps its first state and only
		/// gets the current SN. Example: marker 12, circularStart 9 recalculates entries 11, 10 and
		/// 9.
		/// </summary>
		internal override void OnCircular(int circularStart)
		{
			FormulaRelCache cache = mRelInfo.Cache;
			int tableFormulaStack = cache.TableFormulaStack;
			cache.TableFormulaStack = circularStart;
			FormulaCalcRelInfo formulaCalcRelInfo = new FormulaCalcRelInfo(mRelInfo);
			FormulaCellBackupData[][] array = mBackupData;
			for (int i = tableFormulaStack - 1; i >= circularStart; i--)
			{
				long stackData = cache.CellStack[i];
				formulaCalcRelInfo.ResetSheet(FormulaCell.GetSheetFromKey(stackData));
				FormulaCell formulaCell = formulaCalcRelInfo.Sheet.Cells.FormulaPool[FormulaCell.GetIndexFromKey(stackData)];
				if (array[formulaCalcRelInfo.SheetIndex] == null)
				{
					FormulaCellBackupData[] array2 = new FormulaCellBackupData[formulaCalcRelInfo.Cells.FormulaPool.CeilingIndex];
					array[formulaCalcRelInfo.SheetIndex] = array2;
					array2[formulaCell.Index] = new FormulaCellBackupData(formulaCell.CalculationFlag, formulaCell.RawType, formulaCell.Value, this.SN);
				}
				else
				{
					if (array[formulaCalcRelInfo.SheetIndex][formulaCell.Index] == null)
					{
						array[formulaCalcRelInfo.SheetIndex][formulaCell.Index] = new FormulaCellBackupData(formulaCell.CalculationFlag, formulaCell.RawType, formulaCell.Value, this.SN);
					}
					else
					{
						array[formulaCalcRelInfo.SheetIndex][formulaCell.Index].SN = this.SN;
					}
				}
				formulaCell.Calculate(formulaCalcRelInfo);
			}
			cache.TableFormulaStack = tableFormulaStack;
		}
		internal override bool NeedBackup
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Same first-wins rule as OnCircular: a new entry stores the given state, an existing one
		/// only gets the current SN.
		/// </summary>
		internal override void BackupFormulaCell(int sheetIndex, int fcIndex, byte calcFlag, RawCellValueType type, object value)
		{
			FormulaCellBackupData[][] array = mBackupData;
			if (array[sheetIndex] == null)
			{
				FormulaCellBackupData[] array2 = new FormulaCellBackupData[mRelInfo.Cache.Worksheets[sheetIndex].Cells.FormulaPool.CeilingIndex];
				array[sheetIndex] = array2;
				array2[fcIndex] = new FormulaCellBackupData(calcFlag, type, value, this.SN);
				return;
			}
			if (array[sheetIndex][fcIndex] == null)
			{
				array[sheetIndex][fcIndex] = new FormulaCellBackupData(calcFlag, type, value, this.SN);
				return;
			}
			array[sheetIndex][fcIndex].SN = this.SN;
		}
		internal void UpdateBackupDataSN()
		{
			this.SN += 1;
		}
		/// <summary>
		/// Returns false when it bumped SN itself, so the caller does not bump again for the same
		/// cell.
		/// </summary>
		internal bool InitHeadCol(AbstractRow rowData, bool updateSN)
		{
			int position = rowData.GetPosition(mHeadColIndex);
			if (position > -1)
			{
				CellData buffer = rowData.ToCellData(position, new CellData(), 5);
				mHeadColItem = BuildItem(rowData.RowIndex, buffer);
				if (mTwoInput || mColInput)
				{
					if (updateSN && !mHeadColItem.SimpleValue)
					{
						UpdateBackupDataSN();
						updateSN = false;
					}
					mRelInfo.Cache.PushVariableCell(mInputKeyCol, mRelInfo.ProcessGetSingleValue(mHeadColItem));
				}
			}
			else
			{
				mHeadColItem = FormulaCalcNodeNull.Instance;
				if (mTwoInput || mColInput)
				{
					mRelInfo.Cache.PushVariableCell(mInputKeyCol, mHeadColItem);
				}
			}
			return updateSN;
		}
		/// <summary>
		/// Throws once the stack is within five slots of StackNextStop, after reporting fc's key.
		/// Example: size 96 with stop 100 gives 101 &gt; 100 and throws.
		/// </summary>
		protected void CheckStack(FormulaCell fc)
		{
			FormulaRelCache cache = mRelInfo.Cache;
			if (cache.CellStackSize + 5 > cache.StackNextStop)
			{
				cache.OnTableFormulaStackOverflow(FormulaCell.ToKey(mRelInfo.SheetIndex, fc.Index));
				throw new CalculationStackOverflowException();
			}
		}
		/// <summary>
		/// Stores fc's freshly calculated state into its own entry, then calls Recover on every
		/// backup entry with the live formula cell at the same index, fc included.
		/// </summary>
		internal void AfterDoCalculate(FormulaCell fc)
		{
			FormulaCellBackupData[][] array = mBackupData;
			WorksheetCollection worksheets = mRelInfo.Cache.Worksheets;
			if (array[mRelInfo.SheetIndex] == null)
			{
				array[mRelInfo.SheetIndex] = new FormulaCellBackupData[mRelInfo.Cells.FormulaPool.CeilingIndex];
			}
			if (array[mRelInfo.SheetIndex][fc.Index] == null)
			{
				array[mRelInfo.SheetIndex][fc.Index] = new FormulaCellBackupData(fc.CalculationFlag, fc.RawType, fc.Value);
			}
			else
			{
				array[mRelInfo.SheetIndex][fc.Index].InitData(fc);
			}
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null)
				{
					FormulaPool formulaPool = worksheets[i].Cells.FormulaPool;
					FormulaCellBackupData[] array2 = array[i];
					for (int j = 0; j < array2.Length; j++)
					{
						if (array2[j] != null)
						{
							array2[j].Recover(formulaPool[j]);
						}
					}
				}
			}
		}
	}
}
