/// <summary>
/// Abstract formatter that formats text with options and resolves text from a source and a target
/// file reference.
/// </summary>
internal abstract class TextFormatter
{
    public abstract string FormatText(string text, FormatOptions options);

    public abstract string ResolveText(FileReference source, FileReference target, bool flag);
}
