/*
 * Holds a character symbol with a start, an end and a priority, all set once by the constructor
 * and read back through getters.
 */
#nullable disable

internal sealed class CodeRange
{
    private readonly char symbol;

    private readonly int start;

    private readonly int end;

    private readonly int priority;

    public CodeRange(char symbol, int start, int end, int priority)
    {
        this.symbol = symbol;
        this.start = start;
        this.end = end;
        this.priority = priority;
    }

    public char GetSymbol()
    {
        return symbol;
    }

    public int GetStart()
    {
        return start;
    }

    public int GetEnd()
    {
        return end;
    }

    public int GetPriority()
    {
        return priority;
    }

    /// <summary>
    /// Formats the symbol both as a character and as its numeric code, together with the start; the
    /// end and priority are not passed to the format.
    /// </summary>
    public override string ToString()
    {
        return string.Format("xhm.gddh(1579559320)", GetSymbol(), (int)GetSymbol(), GetStart());
    }
}
