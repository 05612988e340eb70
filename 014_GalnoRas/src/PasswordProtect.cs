/// <summary>
/// Two small holder types: one passes 26 to its ValueBase2 base, and the other stores a label
/// string and reports kind 4.
/// </summary>
internal sealed class ExtensionCodeHolder : ValueBase2
{
    private short extensionCode;

    public ExtensionCodeHolder() : base(26)
    {
       
    }
}

internal sealed class LabelHolder : Descriptor
{
    private string label;

    public LabelHolder()
    {
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override byte GetKind()
    {
        // The same kind is returned for every LabelHolder.
        return 4;
    }
}
