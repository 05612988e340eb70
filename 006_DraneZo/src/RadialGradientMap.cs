/// <summary>
/// Exposes six read-only RadialGradientElement values, Cx, Cy, R, Fx, Fy and Fr, under string-table
/// names. Each getter reads a DomNode2 from the gradient and returns null when it is absent.
/// Otherwise it converts the node through ValueConverter.cill with the result of bybm(), then cilj.
/// </summary>
internal sealed class RadialGradientMap : BindingBase<RadialGradientElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74639685);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri()
	{
		return StringTable.xmn(-74619404);
	}

	protected override void MapProperties(BindingContext<RadialGradientElement>.PropertyBuilder builder)
	{
		// All six pass null as the setter, so the binding offers no write path for these values.
		builder.fazh(StringTable.xmn(-74615728), ValueKind.ReadOnly, GetCx, null);
		builder.fazh(StringTable.xmn(-74921342), ValueKind.ReadOnly, GetCy, null);
		builder.fazh(StringTable.xmn(-74895086), ValueKind.ReadOnly, GetR, null);
		builder.fazh(StringTable.xmn(-74639654), ValueKind.ReadOnly, GetFx, null);
		builder.fazh(StringTable.xmn(-74919930), ValueKind.ReadOnly, GetFy, null);
		builder.fazh(StringTable.xmn(-74919905), ValueKind.ReadOnly, GetFr, null);
	}

	private BindingValue GetCx(RadialGradientElement gradient)
	{
		DomNode2 node = gradient.Cx;
		if (node == null)
		{
			// A missing node gives a null BindingValue rather than an error, and every getter here
			// does the same.
			return null;
		}
		// bybm() is called again on each read rather than cached.
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue GetCy(RadialGradientElement gradient)
	{
		DomNode2 node = gradient.Cy;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue GetR(RadialGradientElement gradient)
	{
		DomNode2 node = gradient.R;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue GetFx(RadialGradientElement gradient)
	{
		DomNode2 node = gradient.Fx;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue GetFy(RadialGradientElement gradient)
	{
		DomNode2 node = gradient.Fy;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue GetFr(RadialGradientElement gradient)
	{
		DomNode2 node = gradient.Fr;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}
}
