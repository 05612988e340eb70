/// <summary>
/// Pair6 constructed with 1 and 7 that carries a site number, returned by GetValue.
/// </summary>
internal sealed class ValueHolder10 : Pair6
{
    private int site;

    public ValueHolder10(int site)
        : base(1, 7)
    {
        this.site = site;
    }

    public int GetValue()
    {
        return site;
    }
}
