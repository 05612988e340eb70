/// <summary>
/// Subclasses supply GetMessage and set Value, which GetValue returns, defaulting to zero.
/// </summary>
internal abstract class ValueProvider : IContextInfo
{
    protected int Value;
    public abstract string GetMessage();
    public int GetValue()
    {
        return Value;
    }
}
