/// <summary>
/// Data block that also carries a string label, stored by the constructor and returned by GetLabel.
/// Subclasses may change it.
/// </summary>
sealed class NamedSymbolRecord : DataBlock7
{
    internal NamedSymbolRecord(string value, FallbackChainNode element, uint start, uint length, uint converterIndex)
        : base(element, start, length, converterIndex)
    {
        label = value;
    }

    public string GetLabel() { return label; }

    protected string label;
}
