/*
 * Passes worksheet additions and removals on to the EvalContext3, and as a matcher accepts only
 * tree entries whose value kind is Formula, handing each such FormulaCell to the context.
 */
using Aspose.Cells;

internal sealed class WorksheetEventAdapter : IMatcher
{
    private readonly EvalContext3 context;
    private readonly CellRecord4 record = new CellRecord4();

    internal WorksheetEventAdapter(EvalContext3 context)
    {
        this.context = context;
    }

    public void OnWorksheetAdded(Worksheet sheet)
    {
        this.context.adry(sheet);
    }

    public void OnWorksheetRemoved(Worksheet sheet)
    {
        this.context.alwv.abaj(sheet.Index);
    }

    public bool Matches(TreeNode node, int index)
    {
        // One CellRecord4 is reused across all calls and passed to ExchangeValue, so no record is
        // allocated per node.
        CellRecord4 value = node.ExchangeValue(index, this.record);
        if (value.bwad != ValueKind5.Formula)
        {
            return false;
        }
        FormulaCell cell = (FormulaCell)value.bwae;
        this.context.alww(cell);
        return true;
    }
}
