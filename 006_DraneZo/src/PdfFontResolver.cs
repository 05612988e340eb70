/// <summary>
/// Font lookup that answers only requests flagged Pdf. It matches the name against the document and
/// resolves a font host through the map's resource cache. It then looks up the cursor for that name
/// and, when embedding a host that is not a subset, flags the host for embedding.
/// </summary>
internal sealed class PdfFontResolver : LookupBase
{
	private readonly IDocumentNode3 document;

	public PdfFontResolver(IDocumentNode3 document)
	{
		this.document = document;
	}

	public override bool TryFindFont(string name, IDocumentNodeMap map, FontFlags3 flags, bool embed, bool subset, out ITextCursor cursor, out IFontHost host, out string error)
	{
		host = null;
		error = null;
		cursor = null;
		if (flags != FontFlags3.Pdf)
		{
			return false;
		}
		DraneZo.Text.Font font;
		if (FontMatcher3.GetInstance().TryGetFont(name, document, true, out font))
		{
			ResourceCache5 cache = ResourceCache5.GetInstance(map);
			host = cache.Resolve(map, font.GetDocumentNode(), embed, subset, out error);
			host.TryGetSpan(name, out cursor, (IReadable)null);
			if (embed)
			{
				if (!host.IsSubset())
				{
					FontResolver8.FlagFontEmbedding(host);
				}
			}
			return true;
		}
		return false;
	}
}
