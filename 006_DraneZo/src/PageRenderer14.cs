internal sealed partial class PageRenderer14 : LazyWtaBase
{
    internal static PageRenderer14 Create15(SortableKey key, ByteStreamWriter2 writer)
    {
        return new PageRenderer14(key, writer);
    }
    /// <summary>
    /// Ignores the table argument and builds from the stored source and writer.
    /// </summary>
    protected override CachedValue CreateValue(BigEndianTable table)
    {
        SortableKey source = this.GetSource();
        return new TypedElement(source, this.GetWriter());
    }
}
