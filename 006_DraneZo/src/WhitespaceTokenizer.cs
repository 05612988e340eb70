/// <summary>
/// Splits text into maximal runs of one character class: spaces and tabs, CR and LF, or any other
/// character. SetText resets the position, and a null input becomes empty. Each MoveNext classifies
/// the character at the position, advances until the class changes, and stores the run for GetTag,
/// ToString and GetOwner. For example, "ab  c" yields Text "ab", Space "  " and Text "c", and
/// "\r\n" forms one LineBreak run.
/// </summary>
sealed class WhitespaceTokenizer : IElementInfo2
{
    private int position;
    private string text;
    private string token;
    private int tokenStart;
    private ElementOwner tokenKind;

    /// <summary>
    /// SetText has to be called before MoveNext, because MoveNext reads text.Length.
    /// </summary>
    public void SetText(string str)
    {
        if (str == null)
        {
            str = string.Empty;
        }

        text = str;
        position = 0;
        tokenStart = 0;
    }

    public bool MoveNext()
    {
        if (position >= text.Length)
        {
            return false;
        }

        StartToken();
        ReadToken();
        return true;
    }

    public override string ToString()
    {
        return GetTag();
    }

    private static bool IsLineBreak(char ch)
    {
        if (ch == '\n')
        {
            return true;
        }

        return ch == '\r';
    }

    private static bool IsBlank(char ch)
    {
        if (ch == ' ')
        {
            return true;
        }

        return ch == '\t';
    }

    private static ElementOwner Classify(char ch)
    {
        if (IsBlank(ch))
        {
            return ElementOwner.Space;
        }

        if (IsLineBreak(ch))
        {
            return ElementOwner.LineBreak;
        }

        return ElementOwner.Text;
    }

    private void ReadToken()
    {
        // The first character always matches the class set by StartToken, so every run is at least
        // one character long.
        for (; position < text.Length; position++)
        {
            if (Classify(text[position]) != GetOwner())
            {
                StoreToken();
                return;
            }
        }
        StoreToken();
    }

    private void StoreToken()
    {
        // Position is left on the first character of the next run, which becomes that run's start.
        token = text.Substring(tokenStart, position - tokenStart);
    }

    private void StartToken()
    {
        tokenStart = position;
        tokenKind = Classify(text[position]);
    }

    public string GetTag()
    {
        return token;
    }

    public ElementOwner GetOwner()
    {
        return tokenKind;
    }
}
