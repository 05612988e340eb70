/// <summary>
/// Holds a page and its document. The constructor resolves the parent resources and then passes
/// each operator from page.Contents.hhrg() to __nc685ca76f963ee178273864a in enumeration order. The
/// getters return what the constructor stored, and GetResources2 derives resources from the page on
/// each call.
/// </summary>
internal sealed class PageContentParser : ResourceHolderBase, PageEntry, ChildPage, IContainerNode, ContentItem2
{
	private DraneZo.Page page;
	private IObjectGroup parentResources;
	private IDocumentNode3 document;

	public PageContentParser(DraneZo.Page page, IDocumentNode3 document)
		: base(null)
	{
		this.page = page;
		this.document = document;
		this.parentResources = null;

		int? ClibValue = null;

		if (page.hidf.__n60ce7a6f460d0f6727ed136b().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845035576)))
		{
			if (page.hidf.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845035576)].__n7cd3014c58b48086f2484ecf() != null)
			{
				ClibValue = page.hidf.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845035576)].__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
			}
		}

		// parentResources stays null when the entry is missing, when its value is null, when the
		// document is null, or when the int map yields null at that key.
		if (ClibValue.HasValue && this.document != null && this.document.GetIntMap()[ClibValue.Value] != null)
		{
			this.parentResources = this.document.GetIntMap()[ClibValue.Value];
		}

		// This runs after parentResources is set, so GetParentResources already returns the
		// resolved value while the operators are processed.
		foreach (DraneZo.Operator op in this.page.Contents.hhrg())
		{
			__nc685ca76f963ee178273864a(op);
		}
	}

	public override DraneZo.Resources GetResources2()
	{
		return DraneZo.Resources.FromPage(GetPage());
	}

	public override DraneZo.Page GetPage()
	{
		return this.page;
	}

	public override IObjectGroup GetParentResources()
	{
		return this.parentResources;
	}

	public override IDocumentNode3 GetDocument()
	{
		return this.document;
	}
}
