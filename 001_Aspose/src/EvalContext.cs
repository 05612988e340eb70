/*
 * Tracks which formula cells depend on the row input and column input of an anchored area so the
 * area can be recalculated for each substituted input. Each enabled input gets a DependencyTracker
 * aimed at a corner of the area and a Hashtable from composed sheet-and-cell keys to a marker or a
 * long[] stamp holder. ComputeValue walks each formula's expression tree with HasDependency to
 * feed the trackers, RecordCurrent registers the cell at the state's position, and TestDependency
 * later checks the lookups against ChangeStamp.
 */
using System;
using System.Collections;

internal sealed class EvalContext : DataTableCalc {
    private readonly DependencyTracker rowTracker;

    private readonly DependencyTracker columnTracker;

    internal EvalContext(AnchoredArea area, EvalContext3 context) : base(area, context) {
        if (HasRowInput) {
            InputLookup = new Hashtable();
            // The row tracker targets the area's first row and column; the column tracker below
            // targets its last row and column.
            rowTracker = new DependencyTracker(context.Owner, area.FirstRow, area.FirstColumn, Context, InputLookup);
        }
        else {
            InputLookup = null;
            rowTracker = null;
        }

        if (HasColumnInput) {
            ResultLookup = new Hashtable();
            columnTracker = new DependencyTracker(context.Owner, area.LastRow, area.LastColumn, Context, ResultLookup);
            return;
        }

        ResultLookup = null;
        columnTracker = null;
    }

    internal override void Prepare() {
        CalcState state = Context.State;
        CachedCells = new PendingCellEntry[state.Entries.Count][];
        // Pending entries are copied into parallel CachedKeys and CachedValues arrays in hashtable
        // enumeration order, then the table is cleared and the flag dropped so the same entries
        // are not taken twice.
        if (state.HasPending) {
            Hashtable pending = state.Pending.Table;
            int i = 0;
            object[] array = new object[pending.Count];
            CachedKeys = array;
            array = new object[CachedKeys.Length];
            CachedValues = array;
            foreach (object current in pending.Keys) {
                CachedKeys[i] = current;
                CachedValues[i] = pending[current];
                i++;
            }

            state.HasPending = false;
            pending.Clear();
        }
    }

    internal override void RecordCurrent() {
        CalcState state = Context.State;
        long key = state.Keys[state.Position];
        // A key already present keeps its existing entry, which may be a stamp array or Stale,
        // instead of being reset to NoChildren.
        if (HasRowInput && !InputLookup.ContainsKey(key)) {
            InputLookup.Add(key, DependencyTracker.NoChildren);
        }

        if (HasColumnInput && !ResultLookup.ContainsKey(key)) {
            ResultLookup.Add(key, DependencyTracker.NoChildren);
        }
    }

    internal override bool TestDependency(int sheetIndex, FormulaCell cell, bool update) {
        long key = FormulaCell.ComposeKey(sheetIndex, cell.Index);
        bool result = false;
        if (HasRowInput) {
            result = CheckEntry(key, InputLookup, (int)ChangeStamp, update);
            // Without update one hit suffices; with update the column lookup is still checked so
            // its stamp is advanced too.
            if (result && !update) {
                return true;
            }
        }

        if (HasColumnInput && CheckEntry(key, ResultLookup, (int)ChangeStamp, update)) {
            result = true;
        }

        return result;
    }

    internal override void ComputeCell(FormulaCell cell) {
        // With both inputs, the RowValues entry for this column becomes the state's input value
        // and the cell receives LastValue resolved under it.
        if (IsTwoInput) {
            FormulaValue2 value = RowValues[cell.Column - StartIndex];
            value.NeedsRecalc(Context, 1);
            Context.State.SetInput(InputKey, Context.ResolveValue(value, false));
            LastValue.NeedsRecalc(Context, 1);
            EnsureCapacity(cell);
            cell.SetValue(Context.ResolveValue(LastValue, false), Context);
            return;
        }

        if (HasRowInput) {
            Context.CurrentRow = cell.Row;
            FormulaValue2 rowValue = RowValues[cell.Column - StartIndex];
            rowValue.NeedsRecalc(Context, 1);
            Context.State.SetInput(InputKey, Context.ResolveValue(rowValue, false));
            CurrentValue.NeedsRecalc(Context, 1);
            EnsureCapacity(cell);
            cell.SetValue(Context.ResolveValue(CurrentValue, false), Context);
            return;
        }

        // Column-only case: the RowValues entry for the column is resolved straight into the cell
        // without setting an input.
        Context.CurrentColumn = cell.Column;
        FormulaValue2 columnValue = RowValues[cell.Column - StartIndex];
        columnValue.NeedsRecalc(Context, 1);
        EnsureCapacity(cell);
        cell.SetValue(Context.ResolveValue(columnValue, false), Context);
    }

    internal override FormulaValue2 ComputeValue(int index, CellRecord4 record) {
        if (record.Kind != ValueKind5.Formula) {
            return ValueConverter2.ConvertTypedValue(record.Kind, record.Value);
        }

        EvalContext3 saved = Context;
        // The formula is read under a child context bound to its cell; trackers see that child
        // during the walk and get the saved context back afterwards, and Context is restored
        // before returning.
        Context = new EvalContext3(Context);
        FormulaCell cell = (FormulaCell)record.Value;
        Context.SetCell(cell);
        FormulaValue2 value = cell.GetFormulaValue(Context, true);
        if (HasRowInput) {
            rowTracker.ResetLevel();
            rowTracker.SetContext(Context);
            if (HasDependency(value, rowTracker)) {
                rowTracker.TakePending();
            }

            rowTracker.SetContext(saved);
        }

        if (HasColumnInput) {
            columnTracker.ResetLevel();
            columnTracker.SetContext(Context);
            if (HasDependency(value, columnTracker)) {
                columnTracker.TakePending();
            }

            columnTracker.SetContext(saved);
        }

        Context = saved;
        return value;
    }

    /// <summary>
    /// Entry meanings: missing or NoChildren means not dependent, Stale always dependent, and a
    /// long[] is dependent unless its first slot already equals stamp. Example: slot 3 and stamp 4
    /// return true and, with update, set the slot to 4 so a repeat call returns false.
    /// </summary>
    internal static bool CheckEntry(long key, Hashtable lookup, int stamp, bool update) {
        object entry = lookup[key];
        if (entry == null) {
            return false;
        }

        if (entry == DependencyTracker.NoChildren) {
            return false;
        }

        if (entry == DependencyTracker.Stale) {
            return true;
        }

        long[] stamps = (long[])entry;
        if (stamps[0] == stamp) {
            return false;
        }

        if (update) {
            stamps[0] = stamp;
        }

        return true;
    }

    private bool HasDependency(FormulaValue2 node, FormulaReferenceChecker checker) {
        switch (node.GetValueKind()) {
        case ValueKind4.Function: {
            FormulaFunction function = (FormulaFunction)node;
            FormulaValue2[] arguments = function.GetArguments();
            if (arguments != null) {
                // Every argument is visited even after a hit, so each non-dependent subtree still
                // reaches PrepareCache.
                bool flag = false;
                FormulaValue2[] items = arguments;
                foreach (FormulaValue2 argument in items) {
                    if (HasDependency(argument, checker)) {
                        flag = true;
                    }
                }

                if (flag) {
                    return true;
                }
            }

            switch (function.GetToken().GetFunctionCode()) {
            // These volatile functions count as dependent whatever their arguments are.
            case WorksheetFunctionCode.RAND:
            case WorksheetFunctionCode.NOW:
            case WorksheetFunctionCode.RANDBETWEEN:
                return true;
            }

            break;
        }
        case ValueKind4.Operator:
            if (((FormulaNodeBase)node).IsVolatile()) {
                if (HasDependency(((ForwardingExpression)node).GetInner(), checker)) {
                    return true;
                }
            }
            else {
                ReferenceOperator op = (ReferenceOperator)node;
                // The non-short-circuit | walks both sides for the same reason as the argument
                // loop.
                if (HasDependency(op.GetLeft(), checker) | HasDependency(op.GetRight(), checker)) {
                    return true;
                }
            }

            break;
        case ValueKind4.Reference: {
            CellRange range = ((ReferenceExpression)node).GetArea();
            ArrayCellInfo arrayInfo = range.GetArrayInfo();
            // A direct hit is a single-cell reference, outside any array formula or in the current
            // one, at exactly the tracker's target cell; anything else is left to
            // HasDependencyInRange.
            if (range.IsSingleCell() && (arrayInfo == null || arrayInfo == Context.CurrentArray) && range.GetFirstRow() == checker.GetTargetRow() && range.GetFirstColumn() == checker.GetTargetColumn()) {
                return true;
            }

            if (checker.HasDependencyInRange(range)) {
                return true;
            }

            break;
        }
        }

        // Only nodes found not dependent reach PrepareCache; a dependent node returns earlier.
        node.PrepareCache(0);
        return false;
    }
}
