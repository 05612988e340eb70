using System;

internal sealed class PointBinding : BindingBase<PointTarget>
{
	public override string zzf()
	{
		return StringTable.xmn(-74640989);
	}

	public override string aamb()
	{
		return StringTable.xmn(-74637474);
	}

	protected override void aamc(BindingContext<PointTarget>.PropertyBuilder builder)
	{
		BindingContext<PointTarget>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74897088);
		ValueKind typ = ValueKind.ReadWrite;
		Func<PointTarget, BindingValue> fromProperty = new Func<PointTarget, BindingValue>(this.GetX);
		Action<PointTarget, BindingValue> setProperty = new Action<PointTarget, BindingValue>(this.SetX);
		builder2.fazh(nam, typ, fromProperty, setProperty);
		builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, new Func<PointTarget, BindingValue>(this.GetY), new Action<PointTarget, BindingValue>(this.SetY));
	}

	private BindingValue GetX(PointTarget node)
	{
		return BindingBase<PointTarget>.fazb((object)node.X);
	}

	private void SetX(PointTarget node, BindingValue val)
	{
		// A non-numeric value makes Convert.ChangeType throw and leaves X unchanged.
		node.X = (float)Convert.ChangeType(val.abdk(), typeof(float));
	}

	private BindingValue GetY(PointTarget node)
	{
		return BindingBase<PointTarget>.fazb((object)node.Y);
	}

	private void SetY(PointTarget node, BindingValue val)
	{
		node.Y = (float)Convert.ChangeType(val.abdk(), typeof(float));
	}
}
