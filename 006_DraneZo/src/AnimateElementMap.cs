/// <summary>
/// Exposes feo objects to script under a local name and namespace taken from StringTable.
/// DefineMappings registers six constant entries through fazj and four node properties through
/// fazh. Each property getter reads one DomNode2 from the element and converts it, and none of them
/// has a setter.
/// </summary>
internal sealed class AnimateElementMap: BindingBase<feo>
{
	public override string LocalName
	{
		get
		{
			return StringTable.xmn(-74642944);
		}
	}

	public override string NamespaceUri
	{
		get
		{
			return StringTable.xmn(-74642654);
		}
	}

	protected override void DefineMappings(BindingContext<feo>.PropertyBuilder builder)
	{
		// The six names form two runs of three that reuse the values 0, 1 and 2, so the first and
		// fourth names both carry bokn(0).
		builder.fazj(StringTable.xmn(-74642903), this.bokn(((double)0)));
		builder.fazj(StringTable.xmn(-74642865), this.bokn(((double)1)));
		builder.fazj(StringTable.xmn(-74642833), this.bokn(((double)2)));
		builder.fazj(StringTable.xmn(-74642035), this.bokn(((double)0)));
		builder.fazj(StringTable.xmn(-74642016), this.bokn(((double)1)));
		builder.fazj(StringTable.xmn(-74641984), this.bokn(((double)2)));
		builder.fazh(StringTable.xmn(-74641951), ValueKind.ReadOnly, delegate(feo element)
										{
											DomNode2 startOffset = element.StartOffset;
											// A missing node yields null instead of reaching
											// ValueConverter.cill; a present node is converted
											// with the context from bybm and then unwrapped by
											// cilj.
											if (startOffset == null)
											return null;
											return  ValueConverter.cill(startOffset, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74628086), ValueKind.ReadOnly, delegate(feo element)
										{
											DomNode2 method = element.Method;
											if (method == null)
											return null;
											return  ValueConverter.cill(method, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74899178), ValueKind.ReadOnly, delegate(feo element)
										{
											DomNode2 spacing = element.Spacing;
											if (spacing == null)
											return null;
											return  ValueConverter.cill(spacing, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74943696), ValueKind.ReadOnly, delegate(feo element)
										{
											DomNode2 href = element.Href;
											if (href == null)
											return null;
											return  ValueConverter.cill(href, bybm()).cilj();
										}, null);
	}
}
