/// <summary>
/// aarf extension that returns its associated IDocumentNode2 form field.
/// </summary>
interface IFormSource : aarf
{
    IDocumentNode2 GetFormField();
}
