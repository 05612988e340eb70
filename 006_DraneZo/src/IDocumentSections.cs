/// <summary>
/// Exposes a document's section headers and section bodies as two separate arrays.
/// </summary>
interface IDocumentSections
{
    SectionHeader[] GetHeaders();
    SectionBody[] GetBodies();
}
