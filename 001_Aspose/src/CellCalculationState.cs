/*
 * Runs a cached cell calculation on top of DataTableCalc and records, for each formula position,
 * whether its result depends on the row input cell or the column input cell. Prepare must run
 * first. It resets two index markers, snapshots the shared cellKeys table into CachedKeys and
 * CachedValues, prunes that table, and evaluates any input cell not already present. During
 * traversal, RecordMarker notes the CurrentIndex at which an input key is touched. UpdateMarks
 * turns that into a Stale or NoChildren mark in InputLookup or ResultLookup, and CanVisitCell
 * reads those marks and change stamps to skip cells. ComputeCell writes the row value into the
 * input, recalculates, and stores the result in the cell.
 */
using System.Collections;



    internal sealed class CellCalculationState : DataTableCalc
    {
        /// <summary>
        /// When set, ComputeCell stores BoxedFalse in this cell's ReadStates entry if that entry is
        /// missing or true, so ReadStates must be non-null and hold only booleans.
        /// </summary>
        internal bool TrackReads;
        /// <summary>
        /// Same rule as TrackReads, applied to WriteStates.
        /// </summary>
        internal bool TrackWrites;
        internal Hashtable ReadStates;
        internal Hashtable WriteStates;
        /// <summary>
        /// CurrentIndex at which the row input key was last recorded. UpdateMarks compares it with
        /// the current index to choose between Stale and NoChildren.
        /// </summary>
        private int m_nCalcOnFirstSettingRow;
        /// <summary>
        /// Same as m_nCalcOnFirstSettingRow, but for the column input key and ResultLookup.
        /// </summary>
        private int m_nCalcOnLoadRow;

        internal CellCalculationState(AnchoredArea c, EvalContext3 parsingArgs)
            : base(c, parsingArgs)
        {
            // valueCache lives on the shared state's Filters, so instances with the same input key
            // reuse one lookup table rather than each starting empty.
            if (parsingArgs.State.Filters.valueCache == null)
            {
                parsingArgs.State.Filters.valueCache = new Hashtable();
            }
            if (HasRowInput)
            {
                object obj = parsingArgs.State.Filters.valueCache[RowInputKey];
                if (obj == null)
                {
                    InputLookup = new Hashtable();
                    parsingArgs.State.Filters.valueCache.Add(RowInputKey, InputLookup);
                }
                else
                {
                    InputLookup = (Hashtable)obj;
                }
            }
            else
            {
                // The lookups stay null without the matching input, and every later use is guarded
                // by HasRowInput or HasColumnInput.
                InputLookup = null;
            }
            if (HasColumnInput)
            {
                object obj2 = parsingArgs.State.Filters.valueCache[ColumnInputKey];
                if (obj2 == null)
                {
                    ResultLookup = new Hashtable();
                    parsingArgs.State.Filters.valueCache.Add(ColumnInputKey, ResultLookup);
                }
                else
                {
                    ResultLookup = (Hashtable)obj2;
                }
            }
            else
            {
                ResultLookup = null;
            }
        }

		internal override bool SupportsCaching
		{
			get
			{
				return true;
			}
		}

		internal override void RecordMarker(long typeCode)
		{
			if (typeCode == this.RowInputKey)
			{
				this.m_nCalcOnFirstSettingRow = this.Context.State.CurrentIndex;
				return;
			}
			if (typeCode == this.ColumnInputKey)
			{
				this.m_nCalcOnLoadRow = this.Context.State.CurrentIndex;
			}
		}

		/// <summary>
		/// Existing entries are never overwritten, so the first mark for a position key wins.
		/// Example: marker 3 and CurrentIndex 2 give Stale and lower the marker to 2, so when the
		/// index reaches 1 that position is marked Stale too. Marker 2 and CurrentIndex 2 give
		/// NoChildren.
		/// </summary>
		internal override void UpdateMarks()
		{
			CalcState state = this.Context.State;
			long num = state.PositionKeys[state.CurrentIndex];
			if (this.HasRowInput)
			{
				if (this.m_nCalcOnFirstSettingRow > state.CurrentIndex)
				{
					if (!this.InputLookup.ContainsKey(num))
					{
						this.InputLookup.Add(num, DependencyTracker.Stale);
					}
					this.m_nCalcOnFirstSettingRow = state.CurrentIndex;
				}
				else if (!this.InputLookup.ContainsKey(num))
				{
					this.InputLookup.Add(num, DependencyTracker.NoChildren);
				}
			}
			if (this.HasColumnInput)
			{
				if (this.m_nCalcOnLoadRow > state.CurrentIndex)
				{
					if (!this.ResultLookup.ContainsKey(num))
					{
						this.ResultLookup.Add(num, DependencyTracker.Stale);
					}
					this.m_nCalcOnLoadRow = state.CurrentIndex;
					return;
				}
				if (!this.ResultLookup.ContainsKey(num))
				{
					this.ResultLookup.Add(num, DependencyTracker.NoChildren);
				}
			}
		}

		/// <summary>
		/// Both markers start at the current index, so only a RecordMarker call at a higher index
		/// later produces a Stale mark. The work after the CachedCells check runs once per
		/// instance.
		/// </summary>
		internal override void Prepare()
		{
			CalcState state = this.Context.State;
			this.m_nCalcOnFirstSettingRow = state.CurrentIndex;
			this.m_nCalcOnLoadRow = this.m_nCalcOnFirstSettingRow;
			if (this.CachedCells != null)
			{
				return;
			}
			CellFilterSet filters = state.Filters;
			this.CachedCells = new PendingCellEntry[state.Sheets.Count][];
			bool bSetCalcOnFirstSetting = this.HasRowInput;
			bool bSetCalcOnLoad = this.HasColumnInput;
			if (state.HasCellKeys)
			{
				Hashtable cellKeys = filters.cellKeys;
				object[] keys = new object[cellKeys.Count];
				this.CachedKeys = keys;
				object[] values = new object[this.CachedKeys.Length];
				this.CachedValues = values;
				int num = 0;
				// Keys and values are copied into parallel arrays before the table is cleared
				// below.
				foreach (object current in cellKeys.Keys)
				{
					keys[num] = current;
					values[num] = cellKeys[current];
					num++;
				}
				object obj = bSetCalcOnFirstSetting ? cellKeys[this.RowInputKey] : null;
				object obj2 = bSetCalcOnLoad ? cellKeys[this.ColumnInputKey] : null;
				// Only entries already present for the input keys are put back. An input that kept
				// its entry is not re-evaluated.
				cellKeys.Clear();
				state.HasCellKeys = false;
				if (obj != null)
				{
					bSetCalcOnFirstSetting = false;
					cellKeys.Add(this.RowInputKey, obj);
					state.HasCellKeys = true;
				}
				if (obj2 != null)
				{
					bSetCalcOnLoad = false;
					cellKeys.Add(this.ColumnInputKey, obj2);
					state.HasCellKeys = true;
				}
			}
			if (bSetCalcOnFirstSetting)
			{
				if (!state.HasCellKeys)
				{
					state.HasCellKeys = true;
					if (filters.cellKeys == null)
					{
						filters.cellKeys = new Hashtable();
					}
				}
				// The key holds NullRef while EvaluateCellResult runs, and is then overwritten
				// with that result.
				filters.cellKeys[this.RowInputKey] = NullTypeMarker.NullRef;
				filters.cellKeys[this.RowInputKey] = ValueConverter2.EvaluateCellResult(state.Sheets[Aspose.Cells.Cell.GetSheetIndex(this.RowInputKey)].Cells, Aspose.Cells.Cell.GetRow(this.RowInputKey), Aspose.Cells.Cell.GetColumn(this.RowInputKey), false, this.Context);
			}
			if (bSetCalcOnLoad)
			{
				if (!state.HasCellKeys)
				{
					state.HasCellKeys = true;
					if (filters.cellKeys == null)
					{
						filters.cellKeys = new Hashtable();
					}
				}
				filters.cellKeys[this.ColumnInputKey] = NullTypeMarker.NullRef;
				filters.cellKeys[this.ColumnInputKey] = ValueConverter2.EvaluateCellResult(state.Sheets[Aspose.Cells.Cell.GetSheetIndex(this.ColumnInputKey)].Cells, Aspose.Cells.Cell.GetRow(this.ColumnInputKey), Aspose.Cells.Cell.GetColumn(this.ColumnInputKey), false, this.Context);
			}
		}

		/// <summary>
		/// Returns true when the cell must be visited. A Stale mark raises the matching marker to
		/// the current index so the caller's position is also marked. A non-stale mark skips the
		/// cell, except that with both inputs it is skipped only when the column mark exists and is
		/// not stale.
		/// </summary>
		internal override bool CanVisitCell(int b, FormulaCell k, bool isRecord)
		{
			long num = FormulaCell.GetKey(b, k.Offset);
			object obj;
			if (this.HasRowInput)
			{
				obj = this.InputLookup[num];
				if (obj != null)
				{
					if (obj == DependencyTracker.Stale)
					{
						this.m_nCalcOnFirstSettingRow = this.Context.State.CurrentIndex;
						if (this.HasColumnInput)
						{
							obj = this.ResultLookup[num];
							if (obj != null && obj == DependencyTracker.Stale)
							{
								this.m_nCalcOnLoadRow = this.m_nCalcOnFirstSettingRow;
							}
						}
					}
					else if (this.HasColumnInput)
					{
						obj = this.ResultLookup[num];
						if (obj != null)
						{
							if (obj != DependencyTracker.Stale)
							{
								return false;
							}
							this.m_nCalcOnLoadRow = this.Context.State.CurrentIndex;
						}
					}
					else
					{
						// Row input only, and the cell was already found not to depend on it.
						return false;
					}
				}
				else if (this.HasColumnInput)
				{
					obj = this.ResultLookup[num];
					if (obj != null && obj == DependencyTracker.Stale)
					{
						this.m_nCalcOnLoadRow = this.Context.State.CurrentIndex;
					}
				}
			}
			else if (this.HasColumnInput)
			{
				obj = this.ResultLookup[num];
				if (obj != null)
				{
					if (obj != DependencyTracker.Stale)
					{
						return false;
					}
					this.m_nCalcOnLoadRow = this.Context.State.CurrentIndex;
				}
			}
			// Cells outside RangeLimit are marked NoChildren for both inputs and are never
			// visited.
			if (k.IsOutsideRange(this.Context.State.RangeLimit))
			{
				if (this.HasRowInput)
				{
					this.InputLookup[num] = DependencyTracker.NoChildren;
				}
				if (this.HasColumnInput)
				{
					this.ResultLookup[num] = DependencyTracker.NoChildren;
				}
				return false;
			}
			if (this.CachedCells == null || this.CachedCells[b] == null || this.CachedCells[b][k.Offset] == null)
			{
				return true;
			}
			PendingCellEntry entry = this.CachedCells[b][k.Offset];
			// Example: Stamp 4 and ChangeStamp 5 return true, and with isRecord the stamp becomes
			// 5, so a second call returns false. A stamp of -1 always returns false.
			if (entry.Stamp > -1 && entry.Stamp != this.ChangeStamp)
			{
				if (isRecord)
				{
					entry.Stamp = this.ChangeStamp;
				}
				return true;
			}
			return false;
		}

        internal override void ComputeCell(FormulaCell zG)
        {
            EvalContext3 context = Context;
            FormulaWatch currFormula;
            long num;
            CalcState state = context.State;
            currFormula = state.Debugger.Watch;
            bool flag = false;
            // When the debugger watch targets this exact sheet, row and column, tracing is on only
            // for this computation and is flushed afterwards.
            if (currFormula.IsEnabled() && currFormula.SheetIndex == context.SheetIndex && currFormula.Row == zG.Row && currFormula.Column == zG.Column)
            {
                flag = true;
                currFormula.SetTracing(true);
                string value = StringTable.GetString(-301449933) + ((zG != null) ? zG.ToString() : null);
                context.Log(value);
            }
            if (HasBothInputs)
            {
                // RowValues is indexed from FirstColumn. For example, FirstColumn 3 and cell
                // column 5 use entry 2.
                FormulaValue2 rowValue = RowValues[zG.Column - FirstColumn];
                rowValue.Recalculate(context, 1);
                state.SetValue(RowInputKey, context.Resolve(rowValue, false));
                LastValue.Recalculate(context, 1);
                EnsureCapacity(zG);
                zG.SetValue(context.Resolve(LastValue, false), context);
            }
            else if (HasRowInput)
            {
                context.CurrentRow = zG.Row;
                FormulaValue2 rowValue2 = RowValues[zG.Column - FirstColumn];
                rowValue2.Recalculate(context, 1);
                state.SetValue(RowInputKey, context.Resolve(rowValue2, false));
                CurrentValue.Recalculate(context, 1);
                EnsureCapacity(zG);
                zG.SetValue(context.Resolve(CurrentValue, false), context);
            }
            else
            {
                // Reached when HasRowInput is false. The column's RowValues entry itself is the
                // result, and no input cell is written.
                context.CurrentColumn = zG.Column;
                FormulaValue2 cellValue = RowValues[zG.Column - FirstColumn];
                cellValue.Recalculate(context, 1);
                EnsureCapacity(zG);
                zG.SetValue(context.Resolve(cellValue, false), context);
            }
            if (flag)
            {
                currFormula.SetTracing(false);
                currFormula.Flush();
            }
            // Flags for this sheet and offset are reset to BoxedFalse after each computation.
            if (TrackReads || TrackWrites)
            {
                num = FormulaCell.GetKey(context.SheetIndex, zG.Offset);
                object obj3;
                if (TrackReads)
                {
                    obj3 = ReadStates[num];
                    if (obj3 == null || (bool)obj3)
                    {
                        ReadStates[num] = WorkbookConstants.BoxedFalse;
                    }
                }
                if (TrackWrites)
                {
                    obj3 = WriteStates[num];
                    if (obj3 == null || (bool)obj3)
                    {
                        WriteStates[num] = WorkbookConstants.BoxedFalse;
                    }
                }
            }
        }

		/// <summary>
		/// Non-formula operands are converted directly from their kind. Formula operands are
		/// evaluated in a new EvalContext3 built from the current one, which replaces Context only
		/// during GetValue.
		/// </summary>
		internal override FormulaValue2 ComputeValue(int index, CellRecord4 operandX)
		{
			if (operandX.Kind != ValueKind5.Formula)
			{
				return ValueConverter2.ConvertTypedValue(operandX.Kind, operandX.Value);
			}
			EvalContext3 savedContext = this.Context;
			EvalContext3 innerContext = new EvalContext3(this.Context);
			this.Context = innerContext;
			FormulaCell zG = (FormulaCell)operandX.Value;
			innerContext.SetCell(zG);
			FormulaValue2 result = zG.GetValue(innerContext, true);
			this.Context = savedContext;
			return result;
		}
	}
