/// <summary>
/// A base for function arguments that carry text and a locked flag; the constructor sets both
/// through setters that store values without checks, so null text is kept.
/// </summary>
internal abstract class TextElement : FunctionArgument
{
    protected string text;

    protected bool locked;

    public TextElement(string text, bool locked)
    {
        SetText(text);
        SetLocked(locked);
    }

    public bool GetLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }
}
