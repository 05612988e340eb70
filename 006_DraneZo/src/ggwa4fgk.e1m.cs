/// <summary>
/// Holds an integer setting that starts at 300 and is read and written through accessors. It also
/// supplies a fixed label from the string table and a new DefaultEncoder on each GetContext call.
/// </summary>
internal sealed class EncoderSettings : ElementListBase, ICounter2
{
    private int limit = 300;

    public EncoderSettings()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetValue()
    {
        return limit;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetValue(int value)
    {
        limit = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        return StringTable5.Lookup(-843644695);
    }

    internal override ReportGenerator GetContext()
    {
        return new DefaultEncoder();
    }
}
