/// <summary>
/// Looks up a named span in a font resolved for one document node. A CompactFontFormat node returns
/// false at once. A Type1 node whose Author is a KeywordTable2 keyword loads a font from the parsed
/// unit through ResourceCache5.LoadFont, while other nodes go through ResourceCache5.Resolve. The
/// result is true when TryGetSpan yields a non-null span.
/// </summary>
internal sealed class ResourceResolver7 : LookupBase
{
	public ResourceResolver7(IDocumentNode3 node)
	{
		this.node = node;
	}

	public override bool TryFindFont(string name, IDocumentNodeMap document, FontFlags3 fontFlags, bool firstFlag, bool secondFlag, out ITextCursor span, out IFontHost host, out string error)
	{
		host = null;
		error = null;
		span = null;
		bool flag = this.node.Id() == FontFormat.CompactFontFormat;
		if (flag)
		{
			return false;
		}
		ResourceCache5 cache = ResourceCache5.GetInstance(document);
		bool flag2 = KeywordTable2.IsKeyword(this.node.Author());
		bool flag3 = flag2 && this.node.Id() == FontFormat.Type1;
		if (flag3)
		{
			FontDescriptor4 value;
			KeywordTable2.TryParseUnit(this.node.Author(), out value);
			host = cache.LoadFont(document, value, out error);
		}
		else
		{
			host = cache.Resolve(document, this.node, firstFlag, secondFlag, out error);
		}
		host.TryGetSpan(name, out span, null);
		return span != null;
	}

	private IDocumentNode3 node;
}
