/// <summary>
/// A named CSS value whose ToString formats its identifier with a suffix that is empty when
/// IsFlagged is true and a resolved text otherwise.
/// </summary>
internal sealed class DeclarationItem : NamedCssValue2
{
	internal DeclarationItem(TextSpan span, HtmlNode2 node, string value, bool important) : base(span, node, value, important)
	{

	}

	public override string ToString()
	{
		string essence = this.IsFlagged() ? string.Empty : StringResolver.Resolve(-1069096458);

		return string.Format(StringResolver.Resolve(-1069096604), this.GetIdentifier(), essence);
	}
}
