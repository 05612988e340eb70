/// <summary>
/// Visitor subclass that also keeps the ArchiveEntryStream it was built with in a public field.
/// </summary>
internal sealed class SourceWrapper : Visitor
{
    internal ArchiveEntryStream Source;
    internal SourceWrapper(ArchiveEntryStream source) : base(source)
    {
        this.Source = source;
    }

}
