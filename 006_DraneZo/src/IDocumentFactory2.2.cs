/// <summary>
/// Creates a DocumentReader or a DocumentWriter from the same ImageSource2 input type.
/// </summary>
internal interface IDocumentFactory2
{
    DocumentReader CreateReader(ImageSource2 source);
    DocumentWriter CreateWriter(ImageSource2 source);
}
