/// <summary>
/// Extends wij with converting an IDocumentContext into an IWindow.
/// </summary>
internal interface IAttributeConverter : wij
{
    IWindow Convert(IDocumentContext p0);
}
