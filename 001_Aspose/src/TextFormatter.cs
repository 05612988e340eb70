/// <summary>
/// A NumberPatternFormatter whose constructor parses its pattern once, falling back to the context
/// default when the pattern is null. It loads the symbols, may replace the pattern with an expanded
/// form, and then walks the characters with ParsePatternChar. Any trailing literal text is
/// collected, the state is flushed, and the result goes to Initialize. RoundValue uses Math.Round,
/// and ReplaceLiterals returns its input unchanged.
/// </summary>
internal sealed class TextFormatter : NumberPatternFormatter
{
internal TextFormatter(FormatContext2 context, string pattern) : base(context)
{
    if (pattern == null)
    {
        pattern = context.GetDefaultFormat();
    }
    LoadSymbols(formatInfo.GetSymbols());
    char[] chars = pattern.ToCharArray();
    int index;
    System.Text.StringBuilder literal = new System.Text.StringBuilder(chars.Length);
    // Only a successful, non-empty expansion replaces the characters. The builder is then emptied
    // so it can collect literals during parsing.
    if (TryExpandPattern(chars, 0, chars.Length, literal) && literal.Length > 0)
    {
        chars = StringHelper.ToCharArray(literal);
        literal.Length = 0;
    }
    index = 0;
    int start;
    int length = chars.Length;
    start = 0;
    ParseState2 state;
    System.Text.StringBuilder output = new System.Text.StringBuilder(chars.Length);
    state = new ParseState2(formatInfo, parseOptions, literal, output);
    parseOptions.SetPosition(-1);
    while (index < length)
    {
        index = ParsePatternChar(chars, index, length, start, state);
        // A negative return r encodes a new literal start at -r-1. For example, -6 moves both
        // index and start to 5.
        if (index < 0)
        {
            index = -index - 1;
            start = index;
        }
    }
    // Characters from start to the end are appended as literal text: length 8 with start 5 appends
    // 3 characters.
    if (start < length)
    {
        literal.Append(chars, start, length - start);
    }
    state.Flush(false, 0);
    Initialize(state, output.ToString());
}
protected override double RoundValue(double value)
{
    // Math.Round(double) rounds midpoints to even, so 2.5 becomes 2 and 3.5 becomes 4.
    return System.Math.Round(value);
}
protected override char[] ReplaceLiterals(char[] chars, int[] positions, int[] lengths)
{
    return chars;
}
}
