/// <summary>
/// Holds mutable delimiter settings, namely start, end and separator characters plus a depth and a
/// step, behind plain getter and setter pairs with no validation. The characters and the depth
/// start at their zero values.
/// </summary>
internal sealed class DelimiterSettings
{
    private char startChar;

    internal char GetStartChar()
    {
        return this.startChar;
    }

    internal void SetStartChar(char value)
    {
        this.startChar = value;
    }

    private char endChar;

    internal char GetEndChar()
    {
        return this.endChar;
    }

    internal void SetEndChar(char value)
    {
        this.endChar = value;
    }

    private char separatorChar;

    internal char GetSeparatorChar()
    {
        return this.separatorChar;
    }

    internal void SetSeparatorChar(char value)
    {
        this.separatorChar = value;
    }

    private int depth;

    internal int GetDepth()
    {
        return this.depth;
    }

    internal void SetDepth(int value)
    {
        this.depth = value;
    }

    /// <summary>
    /// Starts at 1 rather than 0, so a fresh instance has a nonzero step.
    /// </summary>
    private int step = 1;

    internal int GetStep()
    {
        return this.step;
    }

    internal void SetStep(int value)
    {
        this.step = value;
    }
}
