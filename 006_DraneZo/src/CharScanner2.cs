/// <summary>
/// Adds character-level helpers over BufferCursor's Peek and Advance: match one character, skip
/// whitespace, consume one line break, and count a run of digits.
/// </summary>
internal sealed class CharScanner2 : BufferCursor
{
    public bool MatchChar(char expected)
    {
        if (Peek() != expected)
        {
            return false;
        }

        Advance();
        return true;
    }

    public void SkipWhitespace()
    {
        while (CharClass.IsWhitespace(Peek()))
        {
            Advance();
        }
    }

    public void ReadNewLine()
    {
        int current = Peek();
        // A CR followed by an LF (13, then 10) is consumed as one break; otherwise only a single
        // whitespace character is consumed.
        if (current == 13 && Peek(1) == 10)
        {
            Advance(2);
            return;
        }

        if (CharClass.IsWhitespace(current))
        {
            Advance(1);
        }
    }

    public int ReadDigits()
    {
        int count = 0;
        // Digits are counted by lookahead and then consumed in one Advance, so a non-digit next
        // gives 0 and moves nothing.
        while (CharClass.IsDigit(Peek(count)))
        {
            count++;
        }

        Advance(count);
        return count;
    }
}
