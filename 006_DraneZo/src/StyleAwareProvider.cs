internal sealed partial class StyleAwareProvider : IGridSource
{
    /// <summary>
    /// The default of 17 holds only until a constructor runs; the constructor shown here overwrites
    /// it.
    /// </summary>
    private snp style = (snp)17;

    internal StyleAwareProvider(snp value)
    {
        style = value;
    }

    public snp GetStyle() => style;
    public void SetStyle(snp value) => style = value;

    /// <summary>
    /// Gives a single column holding the style converted by zcb.gleo. GetRows always returns an
    /// empty array.
    /// </summary>
    public ValueEntry[] GetColumns()
    {
        return new ValueEntry[1]
        {
            new ValueEntry(StringTable2.GetString2(2122293749), zcb.gleo(style))
        };
    }

    public ChildEntry[] GetRows()
    {
        return new ChildEntry[0];
    }
}
