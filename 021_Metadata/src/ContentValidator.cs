/// <summary>
/// Pairs a content kind with a TIFF tag entry and checks the pair as soon as either constructor
/// runs, so an invalid pair is never left as a usable object.
/// </summary>
internal sealed class ContentValidator : TaggedValue2<ContentKind, TiffTagEntry>
{
    public ContentValidator(ContentKind kind, TiffTagEntry entry)
        : base(kind, entry)
    {
        Validate();
    }

    public ContentValidator(ContentKind kind, TiffTagEntry entry, object context)
        : base(kind, entry, context)
    {
        Validate();
    }

    private void Validate()
    {
        if (GetKey() == ContentKind.Mm)
        {
            var context = GetContext();
            // A null context also fails this test.
            if (!(context is byte[]))
            {
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510299229));
            }
        }
    }
}
