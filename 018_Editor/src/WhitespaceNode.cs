/// <summary>
/// Spaces token.
/// </summary>
internal sealed class WhitespaceNode : Token
{
    private readonly TextSpan spaces;

    public WhitespaceNode(TextSpan spacesString)
    {
        this.spaces = spacesString;
    }

    #region Implementation of Token

    /// <summary>
    /// Gets internal non-validated css text content.
    /// </summary>
    /// <returns>Non-validated css text content.</returns>
    public TextSpan GetSource()
    {
        return this.spaces;
    }

    /// <summary>
    /// Gets token type.
    /// </summary>
    public CssTokenKind GetKind()
    {
        return CssTokenKind.WhitespaceToken;
    }

    #endregion

    /// <summary>
    /// Width is the number of characters in the span, not a column width after tabs.
    /// </summary>
    public int GetWidth()
    {
        return this.spaces.Count();
    }

    public override string ToString()
    {
        // Every whitespace character is written out as a plain space, so tabs and newlines are not
        // kept.
        return new string(' ', this.spaces.Count());
    }
}
