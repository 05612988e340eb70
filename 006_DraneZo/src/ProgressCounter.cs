/// <summary>
/// Counts down a fixed number of steps while summing their amounts, and reports the sum to the
/// owner on the step that reaches zero.
/// </summary>
internal sealed class ProgressCounter
{
    public jac owner;
    public int remaining;
    private wab source;
    public int accumulated;
    public int total;

    public ProgressCounter(wab source, jac owner, int total, int remaining)
    {
        this.source = source;
        this.owner = owner;
        this.total = total;
        accumulated = 0;
        this.remaining = remaining;
    }

    public bool IsComplete()
    {
        // True when one step is left, meaning the next Advance finishes the count.
        return remaining == 1;
    }

    public bool Advance(int amount)
    {
        accumulated += amount;
        remaining -= 1;
        // For example, with remaining 2 the first Advance returns false and the second reports and
        // returns true. Later calls drive remaining negative and never report again.
        if (remaining == 0)
        {
            if (owner != null)
            {
                owner.__n3d2e006682e37a706db59479(accumulated);
            }
            return true;
        }
        return false;
    }

    public int GetRemaining()
    {
        // The result is clamped at zero: total 10 with accumulated 12 gives 0.
        int left = total - accumulated;
        if (left > 0)
        {
            return left;
        }
        return 0;
    }
}
