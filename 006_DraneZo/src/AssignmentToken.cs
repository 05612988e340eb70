/// <summary>
/// Stores the text after the first '=' in the parsed line, trimmed; with no '=', IndexOf gives -1,
/// so the whole line is kept, trimmed. Parse always returns 0 and Accept does nothing. ToString
/// puts the value into a decoded template in place of a decoded placeholder. SetValue and Assign
/// both replace the value.
/// </summary>
internal sealed class AssignmentToken : NumberFormatterBase
{
    private string value;

    public override int Parse(string text)
    {
        this.value = text.Substring(text.IndexOf('=') + 1).Trim();
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
    }

    public override string ToString()
    {
        string template = StringDecoder2.GetString(1581198714);
        string placeholder = StringDecoder2.GetString(1580711850);
        return template.Replace(placeholder, this.value);
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198622);
    }

    public string GetValue()
    {
        return this.value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }

    public void Assign(string value)
    {
        this.value = value;
    }
}
