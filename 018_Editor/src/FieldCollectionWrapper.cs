/// <summary>
/// ContentBase of ElementItem with only private constructors, taking a MailSourceBase and
/// optionally an ElementItem.
/// </summary>
internal sealed class FieldCollectionWrapper : ContentBase<ElementItem>
{
    private FieldCollectionWrapper(MailSourceBase source) : base(source)
    {
    }

    private FieldCollectionWrapper(MailSourceBase source, ElementItem item) : base(item, source)
    {
    }
}
