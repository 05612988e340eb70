/// <summary>
/// Text node whose content is read from its span's Value at construction or supplied by the caller;
/// IsEmptyText tests that content with StringHelpers.IsBlank.
/// </summary>
internal sealed class TextToken : HtmlNode2
{
	internal TextToken(TextSpan span, HtmlNode2 parent) : base(span, parent)
	{
		text = GetSpan().Value();
	}

	internal TextToken(TextSpan span, HtmlNode2 parent, string text) : base(span, parent)
	{
		this.text = text;
	}

	internal string GetText()
	{
		return text;
	}

	public override string ToString()
	{
		return text;
	}

	internal bool IsEmptyText()
	{
		return StringHelpers.IsBlank(text);
	}

	private readonly string text;
}
