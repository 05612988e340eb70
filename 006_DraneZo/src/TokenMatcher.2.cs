/// <summary>
/// Base for matchers that carry an on/off flag. ApplyToken sets the flag from a token's first
/// character, and FlipBrackets later turns every '(' into ')' while the flag is off.
/// </summary>
internal abstract class TokenMatcher : TokenBase
{
    public abstract override int __n62dede681863b3feb9f840ed(string p0);
    public abstract override void Consume(IDocumentWriter p0);

    internal bool active = true;

    protected TokenMatcher() {
    }

    public virtual bool IsActive()
    {
        return active;
    }

    public virtual void SetActive(bool value)
    {
        active = value;
    }

    internal virtual void ApplyToken(string token)
    {
        // Tokens not starting with either accepted prefix are rejected, and the exception carries
        // their first character.
        if (!token.StartsWith(StringTable.aeqn(-567140050)) && !token.StartsWith(StringTable.aeqn(-567140041)))
        {
            throw new ParseException(token.Substring(0, 1));
        }

        // Only a leading ')' switches the matcher off; any other accepted prefix turns it back on.
        active = token[0] != ')';
    }

    internal virtual string FlipBrackets(string text)
    {
        if (active)
        {
            return text;
        }

        return text.Replace('(', ')');
    }
}
