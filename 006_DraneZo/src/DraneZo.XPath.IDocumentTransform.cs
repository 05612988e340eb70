/// <summary>
/// Exposes a target name and applies itself to a document with the given options.
/// </summary>
internal interface IDocumentTransform
{
    string GetTargetName();
    void Apply(DraneZo.Document document, IDocumentOptions2 options);
}
