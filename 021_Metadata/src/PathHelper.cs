/// <summary>
/// Abstract path toolkit covering the separator, joining, relative paths, file names, and the
/// escaping, unescaping and unquoting of path text, all left to subclasses to define.
/// </summary>
internal abstract class PathHelper
{
	public abstract char GetSeparatorChar();

	public abstract string Combine(string first, string second);

	public abstract string Combine(string[] parts);

	public abstract string GetRelativePath(string basePath, string path);

	public abstract string GetFileName(string path);

	public abstract string Escape(string value);

	public abstract string Unquote(string value);

	public abstract string Unescape(string value);
}
