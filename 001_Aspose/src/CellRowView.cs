/// <summary>
/// Exposes a sheet's rows and cells through the RowCollection3 interface by delegating to a Cells
/// object and its RowCollection, which the constructor stores and every method reads. Row, cell and
/// row-data lookups all go through rows.chos, and the row-based ones return null when that call
/// yields no row. The first- and last-row queries walk the shared collection rows.choo with a
/// position cursor. CreateIterator hands both stored objects to a nested iterator over a
/// start-to-end range.
/// </summary>
internal sealed class CellRowView : RowCollection3
{
    [FieldFlag]
    private Aspose.Cells.Cells cells;

    [FieldFlag]
    private Aspose.Cells.RowCollection rows;

    internal CellRowView(Aspose.Cells.Cells cells, Aspose.Cells.RowCollection rows)
    {
        this.cells = cells;
        this.rows = rows;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReadOnly() {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Aspose.Cells.Cells Cells() {
        return cells;
    }

    public TreeNode GetRowData(int row) {
        Aspose.Cells.Row target = rows.chos(row, true, true, false);
        if (target == null) {
            return null;
        }
        return target.chnu;
    }

    public Aspose.Cells.Row GetRow(int row) {
        return rows.chos(row, true, true, false);
    }

    public Aspose.Cells.Cell GetCell(int row, int column) {
        return rows.chos(row, column, true, true, true);
    }

    /// <summary>
    /// Finds the row first. It then looks for an existing cell keyed by record.bwab in the row's
    /// chnt. A cell that is found is touched with snd and its cbju is returned.
    /// </summary>
    public CellRecord4 GetOrInsertCell(int row, CellRecord4 record, int index) {
        Aspose.Cells.Row target = rows.chos(row, true, true, false);
        if (target == null) {
            return null;
        }
        Aspose.Cells.Cell existing = target.chnt.aiwh((int)record.bwab);
        if (existing != null) {
            existing.snd();
            return existing.cbju;
        }
        // With no existing cell, aiwj supplies a position. A negative position yields null;
        // otherwise ReadValueAt reads the record into the row's chnu at that position.
        int position = target.chnt.aiwj(record.bwab);
        if (position < 0) {
            return null;
        }
        return target.chnu.ReadValueAt(position, record, index);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int FirstDataRow() {
        // The count check skips the cursor on an empty collection. The loop ends only when
        // Position() turns negative. It returns the depth of the first node whose onh() count is
        // positive, or -1 when there is none.
        if (rows.choo.onh() > 0) {
            CellCollection collection = rows.choo;
            IPositionCursor cursor = collection.onh(-1, -1, true);
            while (true) {
                int position = cursor.Position();
                if (position < 0) {
                    break;
                }
                TreeNode node = collection.ong(position, true);
                if (node.onh() <= 0) {
                    continue;
                }
                return node.GetDepth();
            }
        }
        return -1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int LastDataRow() {
        if (rows.choo.onh() > 0) {
            CellCollection collection = rows.choo;
            IPositionCursor cursor = collection.onh(-1, -1, true);
            while (true) {
                int position = cursor.Position();
                if (position < 0) {
                    break;
                }
                TreeNode node = collection.ong(position, true);
                // Scans each node's own cursor and returns on the first entry whose GetColumn is
                // nonzero, so the result is the depth of the first node reached in cursor order
                // that has such an entry.
                IPositionCursor inner = node.onk();
                while (true) {
                    position = inner.Position();
                    if (position < 0) {
                        break;
                    }
                    if ((int)node.GetColumn(position) != 0) {
                        return node.GetDepth();
                    }
                }
            }
        }
        return -1;
    }

    public EmptyRowSource CreateIterator(int start, int end, bool flag) {
        return new CellRowView.CellIterator(cells, rows, start, end, flag);
    }

    private sealed class CellIterator : EmptyRowSource
    {
        [FieldFlag]
        private readonly Aspose.Cells.Cells cells;

        [FieldFlag]
        private readonly Aspose.Cells.RowCollection rows;

        [FieldFlag]
        private readonly CellCollection collection;

        private readonly IPositionCursor cursor;

        private int state;

        private TreeNode currentNode;

        private Aspose.Cells.Row currentRow;

        internal CellIterator(Aspose.Cells.Cells cells, Aspose.Cells.RowCollection rows, int start, int end, bool flag) {
            this.cells = cells;
            this.rows = rows;
            collection = cells.cbnh();
            cursor = collection.oni(start, end, flag);
            // A null cursor marks the iterator as finished from the start with state -1; otherwise
            // it begins in state 0.
            state = cursor == null ? -1 : 0;
        }
    }
}
