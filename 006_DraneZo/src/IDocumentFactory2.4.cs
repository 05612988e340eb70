/// <summary>
/// Creates content node accessors from a format, a ushort kind and a name, and exposes shared
/// helpers.
/// </summary>
internal interface IDocumentFactory2
{
    IContentNodeAccessor CreateAccessor(FormatSpec format, ushort kind, string name);

    ITextSerializer GetDefaults();

    IDocumentWriter GetReader();

    IWriterContext GetWriterContext();
}
