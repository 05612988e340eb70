/// <summary>
/// Reader for one page's content stream. The constructor reads a numeric entry under a fixed key
/// from the page's EngineDict, and when the section has an item at that index, stores it as the
/// record. Otherwise the record stays null. It then passes every operator of the page contents to
/// ProcessOperator. The getters return the stored fields, and resources are derived from the page.
/// </summary>
internal sealed class PageContentReader : PageResourceBase, PageBase, ICollectionItem, INodeContainer, IMaskable
{
	private DraneZo.Page page;

	private IItemCollection2 record;

	private IContentSource section;

	public PageContentReader(DraneZo.Page page, IContentSource section) : base(null)
	{
		this.page = page;
		this.section = section;
		record = null;
		int? index = null;
		if (page.EngineDict.GetEntries().ContainsKey(StringDecoder2.GetString(1580231747)))
		{
			if (page.EngineDict.GetEntries()[StringDecoder2.GetString(1580231747)].ToNumber() != null)
			{
				index = page.EngineDict.GetEntries()[StringDecoder2.GetString(1580231747)].ToNumber().ToInt();
			}
		}
		if (index.HasValue && this.section != null && this.section.GetItems()[index.Value] != null)
		{
			record = this.section.GetItems()[index.Value];
		}
		foreach (DraneZo.Operator op in this.page.Contents.GetOperators())
		{
			ProcessOperator(op);
		}
	}

	public override DraneZo.Resources GetResources()
	{
		return DraneZo.Resources.FromPage(GetPage());
	}

	public override DraneZo.Page GetPage()
	{
		return page;
	}

	public override IItemCollection2 GetRecord()
	{
		return record;
	}

	public override IContentSource GetSection()
	{
		return section;
	}
}
