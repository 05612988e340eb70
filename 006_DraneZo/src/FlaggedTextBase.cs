/*
 * Abstract base that adds an enabled switch to NumberFormatterBase. ParseFlag sets the switch from
 * the first character of the text, NormalizeText reads it, and subclasses supply ParseValue and
 * Accept.
 */
#nullable disable
internal abstract class FlaggedTextBase : NumberFormatterBase
{
    internal bool enabled = true;

    public override abstract int ParseValue(string text);

    public override abstract void Accept(IGraphicsContext3 context);

    public virtual bool GetEnabled()
    {
        return enabled;
    }

    public virtual void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal virtual void ParseFlag(string text)
    {
        // Text must begin with one of the two decoded prefixes; otherwise the exception carries
        // only its first character.
        if (!text.StartsWith(StringDecoder2.GetString(1581199026)) && !text.StartsWith(StringDecoder2.GetString(1581197637)))
        {
            throw new TextValue4(text.Substring(0, 1));
        }
        // A leading ')' disables the flag, and any other accepted start enables it, so each call
        // overwrites the previous state.
        if (text[0] == ')')
        {
            enabled = false;
            return;
        }
        enabled = true;
    }

    internal virtual string NormalizeText(string text)
    {
        if (enabled)
        {
            return text;
        }
        // When the flag is disabled, every '(' in the text is turned into ')'.
        return text.Replace('(', ')');
    }
}
