/*
 * An abstract IMatcher that tests cells of the active worksheet one at a time. Matches reads a
 * cell's record, rejects excluded nodes and excluded formula cells, gets the cell's value, and
 * passes that value through the mutator; the mutator's result decides the match. SetWorksheet has
 * to be called before Matches, because both the cache key and the evaluation use ActiveSheet.
 * Reset clears the mutator and the match state so a new search can start.
 */
using System;
using Aspose.Cells;

internal abstract class CellSearchBase : IMatcher
{
    internal CellSearchBase(EvalContext3 context, IContentMutator mutator)
    {
        this.context = context;
        this.mutator = mutator;
    }

    protected abstract bool IsExcluded(TreeNode node);

    protected abstract bool IsExcluded(FormulaCell cell);

    internal void SetWorksheet(Worksheet worksheet)
    {
        this.ActiveSheet = worksheet;
    }

    public bool Matches(TreeNode node, int index)
    {
        if (this.IsExcluded(node))
        {
            return false;
        }
        CellRecord4 record = node.ReadValueAt(index, this.cellRecord, 4);
        if (record.bwad == ValueKind5.azid)
        {
            FormulaCell formulaCell = (FormulaCell)record.bwae;
            if (this.IsExcluded(formulaCell))
            {
                return false;
            }
        }
        // When the context's aazg flag is set, a cached value keyed by sheet index, node depth and
        // the record's bwab field is tried first. A null entry falls back to evaluating the cell.
        if (this.context.alwv.aazg)
        {
            object cached = this.context.alwv.aazh.uxv[Cell.cbjy(ActiveSheet.Index, node.GetDepth(), (int)record.bwab)];
            if (cached != null)
            {
                this.currentValue = this.mutator.Replace((FormulaValue2)cached, this.context);
            }
            else
            {
                this.currentValue = this.mutator.Replace(ValueConverter2.EvaluateSheetCell(this.ActiveSheet, record, false, this.context), this.context);
            }
        }
        else
        {
            this.currentValue = this.mutator.Replace(ValueConverter2.EvaluateSheetCell(this.ActiveSheet, record, false, this.context), this.context);
        }
        // A non-null value for which nqn holds sets hasMatch. currentValue is overwritten on every
        // call, so once any call has matched, GetMatch returns the value from the latest call.
        if (this.currentValue != null && this.currentValue.nqn())
        {
            this.hasMatch = true;
            return true;
        }
        return false;
    }

    public void Reset()
    {
        this.mutator.Resize(-1, -1);
        this.hasMatch = false;
        this.currentValue = null;
    }

    public bool HasMatch()
    {
        return this.hasMatch;
    }

    /// <summary>
    /// Until some call has matched, the result comes from the mutator's Take and not from the last
    /// value.
    /// </summary>
    public FormulaValue2 GetMatch()
    {
        if (!this.hasMatch)
        {
            return this.mutator.Take();
        }
        return this.currentValue;
    }

    [FieldFlag]
    protected readonly EvalContext3 context;

    [FieldFlag]
    private readonly IContentMutator mutator;

    [FieldFlag]
    protected Worksheet ActiveSheet;

    private FormulaValue2 currentValue;

    private readonly CellRecord4 cellRecord = new CellRecord4();

    private bool hasMatch;
}
