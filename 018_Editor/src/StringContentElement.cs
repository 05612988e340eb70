/// <summary>
/// Base for nodes whose content is a single string. Prepend and Append ignore null, treat a null
/// current text as empty, and return the node so calls can chain; e.g. text "b" followed by
/// Prepend("a") and Append("c") gives "abc".
/// </summary>
internal abstract class StringContentElement : HtmlNode
{
    protected string text;

    protected StringContentElement()
    {
    }

    protected StringContentElement(string text)
    {
        this.text = text;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public StringContentElement Prepend(string value)
    {
        if (value == null)
            return this;

        if (text == null)
            text = value;
        else
            text = string.Concat(value, text);
        return this;
    }

    public StringContentElement Append(string value)
    {
        if (value == null)
            return this;

        if (text == null)
            text = value;
        else
            text += value;
        return this;
    }
}
