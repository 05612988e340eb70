/// <summary>
/// Immutable CSS unicode-range token that holds a start value, an end value and its source span.
/// </summary>
internal struct UnicodeRange : Token
{
    private readonly TextSpan span;
    private readonly int start;
    private readonly int end;

    internal UnicodeRange(int start, int end, TextSpan span)
    {
        this.span = span;
        this.start = start;
        this.end = end;
    }

    public int Start()
    {
        return this.start;
    }

    public int End()
    {
        return this.end;
    }

    public TextSpan Parent()
    {
        return this.span;
    }

    public CssTokenKind TokenKind()
    {
        return CssTokenKind.UnicodeRangeToken;
    }

    public override string ToString()
    {
        // A range whose ends are equal prints as one value after a resolver prefix. Otherwise both
        // ends fill a resolver template, each formatted with the same format string.
        if (this.start == this.end)
        {
            return StringResolver.bsm(-1069069659) + this.start.ToString(StringResolver.bsm(-1069069636));
        }
        return string.Format(StringResolver.bsm(-1069125077), this.start.ToString(StringResolver.bsm(-1069069636)), this.end.ToString(StringResolver.bsm(-1069069636)));
    }
}
