/// <summary>
/// Stands for a row source with nothing in it: every accessor returns null or -1, HasMore is always
/// false, and Flush and the skip methods do nothing, so a caller's loop ends at once.
/// </summary>
internal class EmptyRowSource : EnumeratorBase
{
    public EmptyRowSource()
    {
    }

    public virtual CellCollection GetPage()
    {
        return null;
    }

    public virtual Aspose.Cells.RowCollection GetRows()
    {
        return null;
    }

    public virtual int GetRowIndex()
    {
        return -1;
    }

    public virtual Aspose.Cells.Row GetRow()
    {
        return null;
    }

    public virtual TreeNode GetFormat()
    {
        return null;
    }

    public virtual void Flush()
    {
        return;
    }

    public virtual bool HasMore()
    {
        return false;
    }

    public virtual void SkipRange(int row, int count)
    {
    }

    public virtual void SkipRows(int idx)
    {
    }
}
