/// <summary>
/// Holds RowState ranges from agpa to LastRowIndex, kept sorted and non-overlapping.
/// </summary>
internal sealed class RowStateList : System.Collections.Generic.List<RowState>
{
    public RowStateList()
    {
    }

    /// <summary>
    /// Returns a RowState covering only row c. It binary-searches the ranges, then either carves c
    /// out of the range that holds it or inserts a new single-row state.
    /// </summary>
    internal RowState MarkValue(int c)
    {
        RowState state = null;
        if (this.Count == 0)
        {
            state = new RowState(c);
            this.Add(state);
            return state;
        }

        int index;
        int low = 0;
        int high = this.Count - 1;
        index = 0;
        while (low <= high)
        {
            index = (low + high) / 2;
            state = this[index];
            if (c > state.LastRowIndex)
            {
                low = index + 1;
                continue;
            }

            // The range contains c, so it is split. For range 3..8 and c=5, the new state before
            // becomes 3..4, the new state after becomes 6..8, and this state shrinks to 5..5.
            if (c >= state.agpa)
            {
                int length = c - state.agpa;
                if (length > 0)
                {
                    RowState before = new RowState(state.agpa);
                    before.LastRowIndex = before.agpa + length - 1;
                    before.CopyFrom(state);
                    // Inserting before the state shifts it one slot to the right.
                    this.Insert(index, before);
                    index++;
                }

                length = state.LastRowIndex - c;
                if (length > 0)
                {
                    RowState after = new RowState(c + 1);
                    after.LastRowIndex = after.agpa + length - 1;
                    after.CopyFrom(state);
                    this.Insert(index + 1, after);
                    index++;
                }

                state.agpa = c;
                state.LastRowIndex = c;
                return state;
            }

            high = index - 1;
        }

        // When no range holds c, index is the last probed slot. For ranges 1..2 and 10..12 with
        // c=5, the search ends on 10..12. Since 10 is not below 5, the new state is inserted at
        // index 1, ahead of it.
        if (state != null && state.agpa < c)
        {
            index++;
        }

        state = new RowState(c);
        this.Insert(index, state);
        return state;
    }
}
