using System;

internal sealed class ClearBinding : BindingBase<ClearTarget>
{
	public override string zzf()
	{
		return StringTable.xmn(-74625869);
	}

	public override string aamb()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void aamc(BindingContext<ClearTarget>.PropertyBuilder builder)
	{
		BindingContext<ClearTarget>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74893327);
		ValueKind typ = ValueKind.ReadWrite;
		Func<ClearTarget, BindingValue> fromProperty = new Func<ClearTarget, BindingValue>(this.GetClear);
		Action<ClearTarget, BindingValue> setProperty = new Action<ClearTarget, BindingValue>(this.SetClear);
		builder2.fazh(nam, typ, fromProperty, setProperty);
	}

	private BindingValue GetClear(ClearTarget node)
	{
		return BindingBase<ClearTarget>.fazb(node.Clear);
	}

	private void SetClear(ClearTarget node, BindingValue val)
	{
		node.Clear = (string)Convert.ChangeType(val.abdk(), typeof(string));
	}
}
