/// <summary>
/// Base for string transforms under options and for comparing two hyperlinks, optionally ignoring
/// case.
/// </summary>
internal abstract class TextTransformer
{
	public abstract string Transform(string text, TransformOptions options);
	public abstract string Compare(Hyperlink2 first, Hyperlink2 second, bool ignoreCase);
}
