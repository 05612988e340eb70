using System;

internal sealed class LengthAnimatedBinding : BindingBase<AnimatedLength2>
{
	public override string zzf()
	{
		return StringTable.xmn(-74615383);
	}

	protected override void aamc(BindingContext<AnimatedLength2>.PropertyBuilder builder)
	{
		BindingContext<AnimatedLength2>.PropertyBuilder builder2 = builder;
		string nam = StringTable.xmn(-74616306);
		ValueKind typ = ValueKind.ReadWrite;
		Func<AnimatedLength2, BindingValue> fromProperty = new Func<AnimatedLength2, BindingValue>(this.GetBaseVal);
		Action<AnimatedLength2, BindingValue> setProperty = new Action<AnimatedLength2, BindingValue>(this.SetBaseVal);
		builder2.fazh(nam, typ, fromProperty, setProperty);
		// The animated value is read-only, so no setter is registered.
		builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, (AnimatedLength2 atr) => {
			DomNode2 animVal = atr.AnimVal;
			// A missing animated value returns null instead of a wrapped value.
			if (animVal == null)
			{
				return null;
			}
			return ValueConverter.cill(animVal, this.bybm()).cilj();
		}, null);
	}

	private BindingValue GetBaseVal(AnimatedLength2 atr)
	{
		DomNode2 baseVal = atr.BaseVal;
		if (baseVal == null)
		{
			return null;
		}
		return ValueConverter.cill(baseVal, this.bybm()).cilj();
	}

	private void SetBaseVal(AnimatedLength2 atr, BindingValue val)
	{
		// The cast throws if the stored object is not an lbi.
		atr.BaseVal = (lbi)val.abcg();
	}

	private BindingValue GetAnimVal(AnimatedLength2 atr)
	{
		DomNode2 animVal = atr.AnimVal;
		if (animVal == null)
		{
			return null;
		}
		return ValueConverter.cill(animVal, this.bybm()).cilj();
	}
}
