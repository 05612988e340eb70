using System;

internal sealed class ValueBinding : BindingBase<ValueTarget>
{
	public override string zzf()
	{
		return StringTable.xmn(-74638429);
	}

	protected override void aamc(BindingContext<ValueTarget>.PropertyBuilder builder)
	{
		BindingContext<ValueTarget>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74890011);
		ValueKind typ = ValueKind.ReadWrite;
		Func<ValueTarget, BindingValue> fromProperty = new Func<ValueTarget, BindingValue>(this.GetValue);
		Action<ValueTarget, BindingValue> setProperty = new Action<ValueTarget, BindingValue>(this.SetValue);
		builder2.fazh(nam, typ, fromProperty, setProperty);
	}

	private BindingValue GetValue(ValueTarget node)
	{
		return BindingBase<ValueTarget>.fazb((object)node.Value);
	}

	private void SetValue(ValueTarget node, BindingValue val)
	{
		// The value is converted to float, so double input may lose precision.
		node.Value = (float)Convert.ChangeType(val.abdk(), typeof(float));
	}
}
