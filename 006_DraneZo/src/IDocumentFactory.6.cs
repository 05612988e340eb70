/// <summary>
/// Creates paragraphs, tables, images and fields, and each method returns a different factory
/// result type.
/// </summary>
internal interface IDocumentFactory
{
    IFactoryResult CreateParagraph();
    IFactoryItem CreateTable();
    IFactoryRef CreateImage();
    IFactoryDef CreateField();
}
