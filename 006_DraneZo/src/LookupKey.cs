/*
 * Composite value key built from four yaa values and four ValuePair2 styles, so it can be used in
 * hashed collections through IEquatable. The yaa parts are stored in the wrapped nqq form produced
 * by hua.catx().ajxh and are unwrapped with dkem when read. The styles are held exactly as given.
 * Equality and hashing both walk all eight parts in the same order.
 */
using System;

internal struct LookupKey : IEquatable<LookupKey>
{
	private nqq<yaa> firstKey;

	private nqq<yaa> secondKey;

	private nqq<yaa> thirdKey;

	private nqq<yaa> fourthKey;

	private ValuePair2 lineStyle;

	private ValuePair2 fillStyle;

	private ValuePair2 fontStyle;

	private ValuePair2 effectStyle;

	/// <summary>
	/// Each yaa argument is wrapped on entry, so all four key fields hold the nqq form rather than
	/// the value passed in.
	/// </summary>
	public LookupKey(yaa first, yaa second, yaa third, yaa fourth, ValuePair2 line, ValuePair2 fill, ValuePair2 font, ValuePair2 effect)
	{
		firstKey = hua.catx().ajxh(first);
		secondKey = hua.catx().ajxh(second);
		thirdKey = hua.catx().ajxh(third);
		fourthKey = hua.catx().ajxh(fourth);
		lineStyle = line;
		fillStyle = fill;
		fontStyle = font;
		effectStyle = effect;
	}

	/// <summary>
	/// Field-by-field copy; the already wrapped keys are carried over as they are and are not
	/// passed through ajxh again.
	/// </summary>
	public LookupKey(LookupKey other)
	{
		firstKey = other.firstKey;
		secondKey = other.secondKey;
		thirdKey = other.thirdKey;
		fourthKey = other.fourthKey;
		lineStyle = other.lineStyle;
		fillStyle = other.fillStyle;
		fontStyle = other.fontStyle;
		effectStyle = other.effectStyle;
	}

	internal yaa GetFirstKey()
	{
		return firstKey.dkem();
	}

	internal void SetFirstKey(yaa value)
	{
		// Re-wraps only when the new value differs from the current unwrapped one by Equals, so an
		// equal value leaves the stored wrapper untouched; the other three key setters follow the
		// same rule.
		if (!firstKey.dkem().Equals(value))
		{
			firstKey = hua.catx().ajxh(value);
		}
	}

	internal yaa GetSecondKey()
	{
		return secondKey.dkem();
	}

	internal void SetSecondKey(yaa value)
	{
		if (!secondKey.dkem().Equals(value))
		{
			secondKey = hua.catx().ajxh(value);
		}
	}

	internal yaa GetThirdKey()
	{
		return thirdKey.dkem();
	}

	internal void SetThirdKey(yaa value)
	{
		if (!thirdKey.dkem().Equals(value))
		{
			thirdKey = hua.catx().ajxh(value);
		}
	}

	internal yaa GetFourthKey()
	{
		return fourthKey.dkem();
	}

	internal void SetFourthKey(yaa value)
	{
		if (!fourthKey.dkem().Equals(value))
		{
			fourthKey = hua.catx().ajxh(value);
		}
	}

	internal ValuePair2 GetLineStyle()
	{
		return lineStyle;
	}

	internal void SetLineStyle(ValuePair2 value)
	{
		lineStyle = value;
	}

	internal ValuePair2 GetFillStyle()
	{
		return fillStyle;
	}

	internal void SetFillStyle(ValuePair2 value)
	{
		fillStyle = value;
	}

	internal ValuePair2 GetFontStyle()
	{
		return fontStyle;
	}

	internal void SetFontStyle(ValuePair2 value)
	{
		fontStyle = value;
	}

	internal ValuePair2 GetEffectStyle()
	{
		return effectStyle;
	}

	internal void SetEffectStyle(ValuePair2 value)
	{
		effectStyle = value;
	}

	public override int GetHashCode()
	{
		// Starts at 391 and folds in each part by multiplying by 23; int arithmetic wraps on
		// overflow in the default unchecked context. Styles contribute GetIdentifier while Equals
		// uses Matches, so styles that Match must report the same identifier, or equal keys would
		// hash apart.
		return (((((((391 + firstKey.GetHashCode()) * 23 + secondKey.GetHashCode()) * 23 + thirdKey.GetHashCode()) * 23 + fourthKey.GetHashCode()) * 23 + lineStyle.GetIdentifier()) * 23 + fillStyle.GetIdentifier()) * 23 + fontStyle.GetIdentifier()) * 23 + effectStyle.GetIdentifier();
	}

	public override bool Equals(object obj)
	{
		// A null or non-LookupKey argument is unequal; otherwise the boxed value is unboxed and
		// compared part by part.
		if (obj == null)
		{
			return false;
		}
		if (!(obj is LookupKey))
		{
			return false;
		}
		return Equals((LookupKey)obj);
	}

	public bool Equals(LookupKey other)
	{
		// Wrapped keys are compared through object Equals and styles through Matches, and the &&
		// chain stops at the first part that differs.
		if (firstKey.Equals((object)other.firstKey) && secondKey.Equals((object)other.secondKey) && thirdKey.Equals((object)other.thirdKey) && fourthKey.Equals((object)other.fourthKey) && lineStyle.Matches(other.lineStyle) && fillStyle.Matches(other.fillStyle) && fontStyle.Matches(other.fontStyle))
		{
			return effectStyle.Matches(other.effectStyle);
		}
		return false;
	}
}
