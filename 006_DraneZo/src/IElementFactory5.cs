/// <summary>
/// Creates an IContentStore from five string arguments in a single CreateElement call.
/// </summary>
internal interface IElementFactory5
{
    IContentStore CreateElement(string first, string second, string third, string fourth, string fifth);
}
