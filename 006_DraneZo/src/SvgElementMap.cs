/// <summary>
/// Exposes six attributes of cug to script as read-only properties: the X and Y positions, Href,
/// and the RequiredFeatures, RequiredExtensions and SystemLanguage nodes. Each getter follows one
/// pattern: it reads one DomNode2, returns null when that node is absent, and otherwise converts it
/// through ValueConverter.cill with the bybm context and cilj.
/// </summary>
internal sealed class SvgElementMap: BindingBase<cug>
{
	public override string LocalName
	{
		get
		{
			return StringTable.xmn(-74618575);
		}
	}

	public override string NamespaceUri
	{
		get
		{
			return StringTable.xmn(-74615675);
		}
	}

	protected override void DefineMappings(BindingContext<cug>.PropertyBuilder builder)
	{
		// Each entry passes null for the setter, so assignments to these names have no handler
		// here.
		builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadOnly, delegate(cug element)
										{
											DomNode2 node = element.X;
											if (node == null)
											return null;
											return  ValueConverter.cill(node, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadOnly, delegate(cug element)
										{
											DomNode2 node = element.Y;
											if (node == null)
											return null;
											return  ValueConverter.cill(node, bybm()).cilj();
										}, null);
		// Uses the same StringTable key as the Href entry in AnimateElementMap, so both element
		// kinds expose the node under one name.
		builder.fazh(StringTable.xmn(-74943696), ValueKind.ReadOnly, delegate(cug element)
										{
											DomNode2 node = element.Href;
											if (node == null)
											return null;
											return  ValueConverter.cill(node, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74615586), ValueKind.ReadOnly, delegate(cug element)
										{
											DomNode2 node = element.RequiredFeatures;
											if (node == null)
											return null;
											return  ValueConverter.cill(node, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74615615), ValueKind.ReadOnly, delegate(cug element)
										{
											DomNode2 node = element.RequiredExtensions;
											if (node == null)
											return null;
											return  ValueConverter.cill(node, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74615570), ValueKind.ReadOnly, delegate(cug element)
										{
											DomNode2 node = element.SystemLanguage;
											if (node == null)
											return null;
											return  ValueConverter.cill(node, bybm()).cilj();
										}, null);
	}
}
