/*
 * A value codec whose one-entry keyword table also supplies its default value, and whose
 * ResolveValue rejects negative lengths and percentages.
 */
using System.Runtime.CompilerServices;

internal sealed class CssLengthValue : CodecBase
{
	private static Registry2<CssValue> keywords;

	static CssLengthValue()
	{
		keywords = new Registry2<CssValue>();
		keywords.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
	}

	[SpecialName]
	public override string KeywordName()
	{
		return StringTable5.Lookup(-844955175);
	}

	[SpecialName]
	public override ValueKind3 KeywordCode()
	{
		return (ValueKind3)384;
	}

	[SpecialName]
	public override bool IsSelfClosing()
	{
		return false;
	}

	public override CssValue DefaultValue()
	{
		return Registry6.Defaults.emyp;
	}

	public override Registry2<CssValue> LookupTable()
	{
		return keywords;
	}

	/// <summary>
	/// Tries gveb first and falls back to the base resolver only when gveb returns null. A
	/// percentage or length is then read in its own primitive type, so -2 throws while 0 passes.
	/// Any other kind of value is returned without the check.
	/// </summary>
	public override CssValue ResolveValue(Token4 token, ParseContext context)
	{
		CssValue value = gveb(token, context);
		if (value == (CssValue)null)
		{
			value = base.ResolveValue(token, context);
		}
		ComputedValue computed = value as ComputedValue;
		if ((CssValue)computed != (CssValue)null)
		{
			if (computed is PercentageValue2 || computed is LengthValue3)
			{
				float num = computed.__n46fe45048aebd2d79526922d(computed.PrimitiveType);
				if (num < 0f)
				{
					throw ParseErrors.fapf(computed.CSSText);
				}
			}
		}
		return value;
	}
}
