/// <summary>
/// Describes a token with its delimiters, keyword and context.
/// </summary>
internal sealed class TokenInfo
{
    #region Fields

    /// <summary>
    /// All fields keep their defaults ('\0' or null) until their setters run, and the setters do no
    /// checking.
    /// </summary>
    private char startChar;

    /// <summary>
    /// Keyword is stored as given, including null or empty.
    /// </summary>
    private string keyword;

    private TokenKind2 info;

    private TokenContext context;

    /// <summary>
    /// Paired with startChar as the token's closing delimiter; the two are independent and never
    /// compared.
    /// </summary>
    private char endChar;

    /// <summary>
    /// Plain holder; no accessor checks that the token matches the info or context values.
    /// </summary>
    private CssUnit token;

    #endregion

    #region Methods

    public char GetStartChar()
    {
        return startChar;
    }

    public void SetStartChar(char value)
    {
        startChar = value;
    }

    public string GetKeyword()
    {
        return keyword;
    }

    public void SetKeyword(string value)
    {
        keyword = value;
    }

    public TokenKind2 GetInfo()
    {
        return info;
    }

    public void SetInfo(TokenKind2 value)
    {
        info = value;
    }

    public TokenContext GetContext()
    {
        return context;
    }

    public void SetContext(TokenContext value)
    {
        context = value;
    }

    public char GetEndChar()
    {
        return endChar;
    }

    public void SetEndChar(char value)
    {
        endChar = value;
    }

    public CssUnit GetToken()
    {
        return token;
    }

    public void SetToken(CssUnit value)
    {
        token = value;
    }

    #endregion
}
