/// <summary>
/// Resolves five strings into an IDocumentWriter.
/// </summary>
internal interface IFontResolver2
{
    IDocumentWriter Resolve(string first, string second, string third, string fourth, string fifth);
}
