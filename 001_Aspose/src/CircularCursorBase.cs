/// <summary>
/// Steps indexes and builds range cursors over bubo positions. GetAdjacentIndex moves by one and
/// wraps: with bubo 5, backward from any negative index gives 4 and from 0 gives -1, while forward
/// from 4 gives -6. CreateRange maps a negative start to 0 and a negative end to bubo-1, each with
/// position -1, and otherwise looks positions up through store.FindPosition. It returns a
/// BoundedCursor when bounded, else a ClampedCounter; CreateIterator asks for the full unbounded
/// range.
/// </summary>
internal abstract class CircularCursorBase : jot
{
    protected CircularCursorBase()
    {
    }

    public int GetAdjacentIndex(int index, bool backward)
    {
        if (backward)
        {
            if (index < 0)
            {
                return bubo - 1;
            }

            return index - 1;
        }

        if (index == bubo - 1)
        {
            return -bubo - 1;
        }

        return index + 1;
    }

    public IPositionCursor CreateIterator(CellStore store)
    {
        return CreateRange(store, -1, -1, false);
    }

    public IPositionCursor CreateRange(CellStore store, int start, int end, bool bounded)
    {
        int startPosition;
        if (start < 0)
        {
            start = 0;
            startPosition = -1;
        }
        else
        {
            startPosition = store.FindPosition(start);
        }

        int endPosition;
        if (end < 0)
        {
            end = bubo - 1;
            endPosition = -1;
        }
        else
        {
            endPosition = store.FindPosition(end);
        }

        if (bounded)
        {
            return new BoundedCursor(store, startPosition, start, endPosition, end, 1);
        }

        return new ClampedCounter(store, startPosition, start, endPosition, end, 1);
    }
}
