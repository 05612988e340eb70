using System;

internal sealed class FilterInputBinding : BindingBase<FilterInputTarget>
{
	public override string zzf()
	{
		return StringTable.xmn(-74617177);
	}

	public override string aamb()
	{
		return StringTable.xmn(-74615675);
	}

	protected override void aamc(BindingContext<FilterInputTarget>.PropertyBuilder builder)
	{
		BindingContext<FilterInputTarget>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74618040);
		ValueKind typ = ValueKind.ReadOnly;
		Func<FilterInputTarget, BindingValue> fromProperty = new Func<FilterInputTarget, BindingValue>(this.GetIn1);
		builder2.fazh(nam, typ, fromProperty, null);
		BindingContext<FilterInputTarget>.PropertyBuilder builder3 = builder;
		string nam2 = StringTable.xmn(-74617152);
		ValueKind typ2 = ValueKind.ReadOnly;
		Func<FilterInputTarget, BindingValue> fromProperty2 = new Func<FilterInputTarget, BindingValue>(this.GetDx);
		builder3.fazh(nam2, typ2, fromProperty2, null);
		builder.fazh(StringTable.xmn(-74617095), ValueKind.ReadOnly, new Func<FilterInputTarget, BindingValue>(this.GetDy), null);
		builder.fazh(StringTable.xmn(-74617098), ValueKind.ReadOnly, new Func<FilterInputTarget, BindingValue>(this.GetStdDeviationX), null);
		builder.fazh(StringTable.xmn(-74617318), ValueKind.ReadOnly, new Func<FilterInputTarget, BindingValue>(this.GetStdDeviationY), null);
		// The standard deviation is settable only through this two-argument call, because its X
		// and Y getters are registered read-only.
		builder.fazg(StringTable.xmn(-74617330), new Action<FilterInputTarget, BindingValue[]>(this.SetStdDeviation));
	}

	private BindingValue GetIn1(FilterInputTarget gfe)
	{
		DomNode2 in1 = gfe.In1;
		if (in1 == null)
		{
			return null;
		}
		return ValueConverter.cill(in1, this.bybm()).cilj();
	}

	private BindingValue GetDx(FilterInputTarget gfe)
	{
		DomNode2 dx = gfe.Dx;
		if (dx == null)
		{
			return null;
		}
		return ValueConverter.cill(dx, this.bybm()).cilj();
	}

	private BindingValue GetDy(FilterInputTarget gfe)
	{
		DomNode2 dy = gfe.Dy;
		if (dy == null)
		{
			return null;
		}
		return ValueConverter.cill(dy, this.bybm()).cilj();
	}

	private BindingValue GetStdDeviationX(FilterInputTarget gfe)
	{
		DomNode2 stdDeviationX = gfe.StdDeviationX;
		if (stdDeviationX == null)
		{
			return null;
		}
		return ValueConverter.cill(stdDeviationX, this.bybm()).cilj();
	}

	private BindingValue GetStdDeviationY(FilterInputTarget gfe)
	{
		DomNode2 stdDeviationY = gfe.StdDeviationY;
		if (stdDeviationY == null)
		{
			return null;
		}
		return ValueConverter.cill(stdDeviationY, this.bybm()).cilj();
	}

	private void SetStdDeviation(FilterInputTarget _this, BindingValue[] vals)
	{
		// Both values must be present: vals[0] is X and vals[1] is Y, and a shorter array throws.
		float x = (float)Convert.ChangeType(vals[0].abcg(), typeof(float));
		float y = (float)Convert.ChangeType(vals[1].abcg(), typeof(float));
		_this.feaa(x, y);
	}
}
