/// <summary>
/// UriReference whose SetHeader and SetFooter both just re-parse the reference against the given
/// value.
/// </summary>
internal sealed class TextNode : UriReference
{
	internal TextNode(string uri) : base(uri)
	{
	}

	internal TextNode(UriReference baseUri, string relative) : base(baseUri, relative)
	{
	}

	public void SetHeader(string value)
	{
		this.ReparseAgainst(value);
	}

	public void SetFooter(string value)
	{
		this.ReparseAgainst(value);
	}
}
