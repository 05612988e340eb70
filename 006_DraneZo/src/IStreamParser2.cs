/// <summary>
/// Parses with resources and a text style under strict and keep-text flags, returning content plus
/// an error string through out.
/// </summary>
internal interface IStreamParser2
{
    ParsedContent Parse(IResourceMap resources, ITextStyle style, bool strict, bool keepText, out string error);
}
