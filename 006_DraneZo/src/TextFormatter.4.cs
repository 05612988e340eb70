/// <summary>
/// Base for formatters that format text with content, or format a pair of resource contexts either
/// inline or not.
/// </summary>
internal abstract class TextFormatter
{
    public abstract string Format(string text, ContentBase content);
    public abstract string FormatPair(ResourceContext first, ResourceContext second, bool inline);
}
