/// <summary>
/// Dictionary-backed descriptor that seeds one entry with a factory-created object in its
/// constructor. GetPrimary returns null if that entry is absent, while GetSecondary reads a
/// different entry directly.
/// </summary>
internal abstract class SourceDescriptorBase : ItemWrapper, ISizedCollection, PdfObject
{
    protected SourceDescriptorBase(INodeContainer container)
        : base(container)
    {
        SetItem(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.Create(StringTable5.Lookup(-845082739)));
    }

    public INamedValue GetPrimary()
    {
        if (!HasItem(StringTable5.Lookup(-844737472)))
        {
            return null;
        }
        return GetItem(StringTable5.Lookup(-844737472)).ToNamedValue();
    }

    public INamedValue GetSecondary()
    {
        return GetItem(StringTable5.Lookup(-845039016)).ToNamedValue();
    }
}
