/// <summary>
/// Mutable holder pairing a name with an untyped value and a FormatFlags context. The setters store
/// whatever they receive, with no checks.
/// </summary>
internal sealed class NamedValue5
{
    private string name;

    private object value;

    private FormatFlags context;

    public string GetName()
    {
        return name;
    }

    public void SetName(string newName)
    {
        name = newName;
    }

    public object GetValue()
    {
        return value;
    }

    public void SetValue(object newValue)
    {
        value = newValue;
    }

    public FormatFlags GetContext()
    {
        return context;
    }

    public void SetContext(FormatFlags newContext)
    {
        context = newContext;
    }
}
