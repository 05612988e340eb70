/*
 * Bundles a text collector, a page index, an options cache and a conversion context so they can be
 * passed as one object, with all four fields public and writable.
 */
#pragma warning disable CS1591, CS0169, CS8618, CS1573, CA2209, CA1050

internal sealed class SignatureSlot
{
    public TextCollector2 Collector;

    public System.Int32 PageIndex;

    public EntryCache Options;

    public IConversionContext Layout;

    public SignatureSlot(TextCollector2 collector, int pageIndex, EntryCache options, IConversionContext layout)
    {
        this.Options = options;
        this.Collector = collector;
        this.PageIndex = pageIndex;
        this.Layout = layout;
    }
}
