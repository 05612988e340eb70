/// <summary>
/// Keeps a limit and a flag that only ComputeAdjustedLength reads. It returns the limit, or one
/// less when adjust and reserveOne are both true; the other members use a fixed 11 instead.
/// </summary>
internal sealed class TextLengthLimiter : ITextFormat
{
    internal TextLengthLimiter(int limit, bool reserveOne)
    {
        this.limit = limit;
        this.reserveOne = reserveOne;
    }

    public int ComputeAdjustedLength(string text, bool adjust)
    {
        if (adjust && this.reserveOne) return this.limit - 1;
        else return (this.limit);
    }

    public int ComputeRemainingLength(string text, char character)
    {
        // For "abc" this gives 8; text longer than 11 gives a negative result.
        if (!string.IsNullOrEmpty(text)) return 11 - text.Length;
        else return 11;
    }

    public int ComputeRepeatCount(string text, string unit)
    {
        return string.IsNullOrEmpty(text) ? 11 / unit.Length : (11 - text.Length) / unit.Length;
    }

    public bool IsOverLimit(string text)
    {
        // Null or empty text counts as over the limit.
        if (string.IsNullOrEmpty(text)) return true;
        else return text.Length > 11;
    }

    public int ClampToLimit(char[] chars)
    {
        if (chars.Length >= 11) return 11;
        else return chars.Length;
    }

    public bool IsLimitReached
    {
        get
        {
            return false;
        }
    }

    private int limit;
    private bool reserveOne;
}
