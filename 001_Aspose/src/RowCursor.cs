/*
 * An abstract cursor that finds rows in the row collection's sorted index (rows.choo) and records
 * the last position through the subclass's GetCurrentIndex and SetCurrentIndex.
 * FindPositionInRange returns a found position, or a negative value -(insertion point) - 1 when
 * the row is missing. Each public method starts its search from the current index and leaves the
 * cursor at the found or insertion position. Missing rows can be inserted using a shared row
 * template filled for the wanted index, and cells.cbno is called when notify is set.
 */
using Aspose.Cells;

internal abstract class RowCursor
{
    [FieldFlag]
    protected readonly Cells cells;

    [FieldFlag]
    protected readonly RowCollection rows;

    /// <summary>
    /// A single template is reused for every insert and refilled by yyk immediately before each
    /// one.
    /// </summary>
    private readonly BorderStyles rowTemplate;

    public abstract void ClearRows();

    public abstract Row GetRow(int p0);

    public abstract Row GetRowOrCreate(int p0, bool p1);

    public abstract Row GetRowFull(int p0, bool p1, bool p2, bool p3);

    public abstract int GetCurrentIndex();

    public abstract void SetCurrentIndex(int p0);

    internal RowCursor(Cells cells, RowCollection rows)
    {
        this.cells = cells;
        this.rows = rows;
        this.rowTemplate = new BorderStyles();
    }

    internal virtual void OnRowAdded(IItemCollection collection)
    {
    }

    /// <summary>
    /// For a missing row this returns the raw negative value while moving the cursor to the
    /// insertion point; for example, -3 sets the current index to 2.
    /// </summary>
    public int FindRowIndex(int rowIndex)
    {
        int position = this.rows.choo.FindPositionInRange(rowIndex, this.GetCurrentIndex());
        if (position < 0)
        {
            this.SetCurrentIndex(-position - 1);
            return position;
        }
        this.SetCurrentIndex(position);
        return position;
    }

    /// <summary>
    /// The row's index is taken from row.chnu.GetDepth(). This returns false only when the row is
    /// missing and lookupOnly is set. After an insert, row.chnu is replaced with the new tree node.
    /// </summary>
    public bool TryAttachRow(Row row, bool lookupOnly, bool notify)
    {
        int position = this.rows.choo.FindPositionInRange(row.chnu.GetDepth(), this.GetCurrentIndex());
        if (position < 0)
        {
            position = -position - 1;
            if (lookupOnly)
            {
                this.SetCurrentIndex(position);
                return false;
            }
            this.rowTemplate.yyk(row.chnu.GetDepth(), this.cells);
            // The position the insert returns is used from here on, rather than the computed
            // insertion point.
            position = this.rows.choo.ong(position, this.rowTemplate, -1);
            this.SetCurrentIndex(position);
            TreeNode node = this.rows.choo.ong(position, true);
            if (notify)
            {
                this.cells.cbno();
            }
            row.chnu = node;
        }
        else
        {
            this.SetCurrentIndex(position);
        }
        return true;
    }

    /// <summary>
    /// This builds a new Row wrapper on every call, and returns null only when the row is missing
    /// and lookupOnly is set.
    /// </summary>
    public Row GetOrInsertRow(int rowIndex, bool lookupOnly, bool notify, bool flag)
    {
        int position = this.rows.choo.FindPositionInRange(rowIndex, this.GetCurrentIndex());
        TreeNode node;
        if (position < 0)
        {
            position = -position - 1;
            if (lookupOnly)
            {
                this.SetCurrentIndex(position);
                return null;
            }
            this.rowTemplate.yyk(rowIndex, this.cells);
            position = this.rows.choo.ong(position, this.rowTemplate, -1);
            this.SetCurrentIndex(position);
            node = this.rows.choo.ong(position, true);
            if (notify)
            {
                this.cells.cbno();
            }
        }
        else
        {
            this.SetCurrentIndex(position);
            node = this.rows.choo.ong(position, true);
        }
        return new Row(this.cells, this.rows, node, flag);
    }
}
