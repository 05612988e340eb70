/// <summary>
/// Wraps a fixed string; Resolve ignores the registry and returns that string unchanged.
/// </summary>
sealed class StringOperand : ReferenceBase
{
    private readonly string text;

    public StringOperand(string stringValue)
    {
        this.text = stringValue;
    }

    public string GetText()
    {
        return this.text;
    }

    internal override string Resolve(ResourceRegistry4 a)
    {
        return this.text;
    }
}
