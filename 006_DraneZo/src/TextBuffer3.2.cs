/// <summary>
/// Collects characters in a StringBuilder and returns them as one string. The enabled flag is only
/// stored and reported; AppendChar never checks it.
/// </summary>
internal sealed class TextBuffer3
{
    private bool enabled;
    private System.Text.StringBuilder buffer = new System.Text.StringBuilder();

    public TextBuffer3(bool enabled)
    {
        this.enabled = enabled;
    }

    internal void AppendChar(char value)
    {
        this.buffer.Append(value);
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public string ToText()
    {
        return this.buffer.ToString();
    }
}
