/// <summary>
/// Iterator for list
/// </summary>
internal sealed class OffsetCursor
{
    /// <summary>
    /// Internal array
    /// </summary>
    private int[] values;

    /// <summary>
    /// Offset subtracted from the values
    /// </summary>
    private int offset;
    /// <summary>
    /// The position only moves forward: values at or below the current offset are skipped once and
    /// never revisited, so values should be in ascending order.
    /// </summary>
    private int index;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="array">array for iterating</param>
    public OffsetCursor(int[] array)
    {
        values = array;
    }

    /// <summary>
    /// Get next value from current index
    /// </summary>
    /// <returns>Value</returns>
    public int GetNextDelta()
    {
        // For values {3, 7} and offset 4, this skips 3 and returns 3 (7 - 4); -1 means no value is
        // above the offset.
        while (index < values.Length)
        {
            if (values[index] > offset)
            {
                return values[index] - offset;
            }

            index++;
        }

        return -1;
    }

    /// <summary>
    /// Contains greater number
    /// </summary>
    public bool HasMore()
    {
        while (index < values.Length)
        {
            if (values[index] > offset)
            {
                return true;
            }

            index++;
        }

        return false;
    }

    /// <summary>
    /// Moves the offset
    /// </summary>
    /// <param name="step"></param>
    public void Consume(int step)
    {
        // Only the offset moves; the index catches up on the next lookup. For example Consume(4)
        // then GetNextDelta on {3,7} gives 3.
        offset += step;
    }
}
