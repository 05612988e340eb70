/// <summary>
/// Resolves Name by scanning table rows in order. Each row checks the inverse table's second column
/// first, returning its first column, then the primary table's first column, returning its second.
/// Without a match, ResolvedValue stays unchanged.
/// </summary>
internal sealed class TableResolver : ResourceBase
{
    private string[,] primaryTable;
    private string[,] inverseTable;
    private string[,] auxiliaryTable;

    public override void Resolve()
    {
        for (int row = 0; row <= primaryTable.GetUpperBound(0); row++)
        {
            if ((inverseTable[row, 1].Equals(Name)))
            {
                ResolvedValue = inverseTable[row, 0];
                return;
            }
            else if (primaryTable[row, 0].Equals(Name))
            {
                ResolvedValue = primaryTable[row, 1];
                return;
            }
        }
    }

    public override void Prepare(ActionBase3 action)
    {
    }
}
