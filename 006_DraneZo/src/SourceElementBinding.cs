using System;

internal sealed class SourceElementBinding : BindingBase<SourceElementTarget>
{
	public override string zzf()
	{
		return StringTable.xmn(-74613771);
	}

	public override string aamb()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void aamc(BindingContext<SourceElementTarget>.PropertyBuilder builder)
	{
		BindingContext<SourceElementTarget>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74625962);
		ValueKind typ = ValueKind.ReadWrite;
		Func<SourceElementTarget, BindingValue> fromProperty = new Func<SourceElementTarget, BindingValue>(this.GetDisabled);
		Action<SourceElementTarget, BindingValue> setProperty = new Action<SourceElementTarget, BindingValue>(this.SetDisabled);
		builder2.fazh(nam, typ, fromProperty, setProperty);
		builder.fazh(StringTable.xmn(-74799193), ValueKind.ReadWrite, new Func<SourceElementTarget, BindingValue>(this.GetMedia), new Action<SourceElementTarget, BindingValue>(this.SetMedia));
		builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, new Func<SourceElementTarget, BindingValue>(this.GetTypeValue), new Action<SourceElementTarget, BindingValue>(this.SetTypeValue));
	}

	private BindingValue GetDisabled(SourceElementTarget node)
	{
		return BindingBase<SourceElementTarget>.fazb((object)node.Disabled);
	}

	private void SetDisabled(SourceElementTarget node, BindingValue val)
	{
		// Convert.ChangeType accepts any IConvertible, so strings such as "true" are parsed; null
		// and values it cannot convert throw.
		node.Disabled = (bool)Convert.ChangeType(val.abdk(), typeof(bool));
	}

	private BindingValue GetMedia(SourceElementTarget node)
	{
		return BindingBase<SourceElementTarget>.fazb(node.Media);
	}

	private void SetMedia(SourceElementTarget node, BindingValue val)
	{
		// A null value converts to null, so Media can be cleared.
		node.Media = (string)Convert.ChangeType(val.abdk(), typeof(string));
	}

	private BindingValue GetTypeValue(SourceElementTarget node)
	{
		return BindingBase<SourceElementTarget>.fazb(node.Type);
	}

	private void SetTypeValue(SourceElementTarget node, BindingValue val)
	{
		node.Type = (string)Convert.ChangeType(val.abdk(), typeof(string));
	}
}
