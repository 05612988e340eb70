using System;

internal sealed class SelectorBinding : BindingBase<SelectorTarget>
{
	public override string zzf()
	{
		return StringTable.xmn(-74799356);
	}

	public override string aamb()
	{
		return StringTable.xmn(-74799231);
	}

	protected override void aamc(BindingContext<SelectorTarget>.PropertyBuilder builder)
	{
		BindingContext<SelectorTarget>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74799318);
		ValueKind typ = ValueKind.ReadWrite;
		Func<SelectorTarget, BindingValue> fromProperty = new Func<SelectorTarget, BindingValue>(this.GetSelectorText);
		Action<SelectorTarget, BindingValue> setProperty = new Action<SelectorTarget, BindingValue>(this.SetSelectorText);
		builder2.fazh(nam, typ, fromProperty, setProperty);
		// Style is exposed read-only; only the selector text can be set.
		builder.fazh(StringTable.xmn(-74876776), ValueKind.ReadOnly, new Func<SelectorTarget, BindingValue>(this.GetStyle), null);
	}

	private BindingValue GetSelectorText(SelectorTarget node)
	{
		return BindingBase<SelectorTarget>.fazb(node.SelectorText);
	}

	private void SetSelectorText(SelectorTarget node, BindingValue val)
	{
		node.SelectorText = (string)Convert.ChangeType(val.abdk(), typeof(string));
	}

	private BindingValue GetStyle(SelectorTarget node)
	{
		DomNode2 style = (object)node.Style as DomNode2;
		// A Style that is null or not a DomNode2 yields null.
		if (style == null)
		{
			return null;
		}
		return ValueConverter.cill(style, this.bybm()).cilj();
	}
}
