/*
 * Enumerates the rows of a Cells instance by following a position cursor obtained from a
 * CellCollection, optionally limited to a start and end row. MoveNext reads only the next row
 * index, and Current fetches the Row from the Rows collection lazily, at most once per step.
 */
using Aspose.Cells;

internal sealed class RowEnumerator : EnumeratorBase
{
    [FieldFlag]
    private Cells cells;

    [FieldFlag]
    private RowCollection rows;

    private IPositionCursor cursor;

    private int currentIndex;

    private Row currentRow;

    public RowEnumerator(Cells source, CellCollection collection)
    {
        cells = source;
        rows = source.Rows;
        // (−1, −1) is passed where the other constructor passes an explicit row range.
        cursor = collection.onh(-1, -1, false);
    }

    public RowEnumerator(Cells source, CellCollection collection, int startRow, int endRow)
    {
        cells = source;
        rows = source.Rows;
        cursor = collection.oni(startRow, endRow, false);
    }

    public override bool MoveNext()
    {
        if (cursor != null)
        {
            // Clearing currentRow makes Current fetch the row for the new index instead of
            // returning the previous one.
            currentRow = null;
            currentIndex = cursor.Position();
            // A negative position ends the enumeration. A null cursor also returns false.
            return currentIndex > -1;
        }

        return false;
    }

    public override object Current()
    {
        if (currentRow != null)
        {
            return currentRow;
        }

        // The fetched row is kept until the next MoveNext, so repeated Current calls return the
        // same object.
        currentRow = rows.chou(currentIndex, true);
        return currentRow;
    }

    public override void Dispose()
    {
        if (cursor != null)
        {
            // Dispose only rewinds the cursor, and nothing else is released.
            cursor.Rewind();
        }
    }
}
