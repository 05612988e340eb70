/// <summary>
/// Holds a label string given at construction and returns it from GetLabel; every instance reports
/// ContextSettings.Named as its settings.
/// </summary>
internal sealed class LabelHolder : IContextProvider
{
    private string label;

    public LabelHolder(string a)
    {
        label = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ContextSettings GetSettings()
    {
        return ContextSettings.Named;
    }

    public string GetLabel()
    {
        LabelHolder self = this;
        return self.label;
    }
}
