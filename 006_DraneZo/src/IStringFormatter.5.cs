/// <summary>
/// Abstract base that formats text with options and describes two node matchers, with a strict
/// flag.
/// </summary>
internal abstract class IStringFormatter
{
	public abstract string Format(string text, FormatOptions options);
	public abstract string Describe(INodeMatcher2 left, INodeMatcher2 right, bool strict);
}
