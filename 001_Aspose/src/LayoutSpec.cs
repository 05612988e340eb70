/// <summary>
/// Holds seven immutable values and turns them into a BlockCipherParams.CipherWorkspace on demand.
/// </summary>
internal sealed class LayoutSpec : FormatRecordBase
{
    private readonly bool flag;

    private readonly int sheetIndex;

    private readonly uint startRow;

    private readonly uint endRow;

    private readonly int startColumn;

    private readonly int endColumn;

    private readonly uint id;

    public LayoutSpec(bool flag, int sheetIndex, uint startRow, uint endRow, int startColumn, int endColumn, uint id)
    {
        this.flag = flag;
        this.sheetIndex = sheetIndex;
        this.startRow = startRow;
        this.endRow = endRow;
        this.startColumn = startColumn;
        this.endColumn = endColumn;
        this.id = id;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Count()
    {
        return sheetIndex;
    }

    /// <summary>
    /// Each call builds a new workspace from the stored fields, so separate calls never hand out
    /// the same instance.
    /// </summary>
    public BlockCipherParams Item()
    {
        return new BlockCipherParams.CipherWorkspace(flag, sheetIndex, startRow, endRow, startColumn, endColumn, id);
    }
}
