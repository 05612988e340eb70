/*
 * Resolves a value for a non-collection, keyword-kind CSS property. It tries a keyword lookup
 * first and uses base resolution only when that yields null. It then rejects any keyword or
 * numeric result whose single-precision value is below zero. The default is the None keyword, and
 * the shared static cache starts with one entry mapped to it.
 */
using System.Runtime.CompilerServices;

internal sealed partial class CssValueResolver : CssNode
{
	private static CssCache<ConvertedType> cache;

	[SpecialName]
	public override string GetTypeName()
	{
		return StringTable2.GetString2(-1499616420);
	}

	[SpecialName]
	public override bool IsCollection()
	{
		return false;
	}

	public override ConvertedType ResolveValue(IScalarValue source, CssResolveOptions options)
	{
		ConvertedType value = ResolveKeyword(source, options);
		if (value == null)
		{
			value = base.ResolveValue(source, options);
		}
		CssValue cssValue = value as CssValue;

		if ((object)cssValue != null && (cssValue is CssKeywordValue || cssValue is CssNumericValue))
		{
			// Zero passes; only strictly negative values throw, and the error carries the value's
			// CSS text.
			if (cssValue.AsSingle(cssValue.PrimitiveType) < 0f)
			{
				throw ErrorFactory2.CreateInvalidValueError(cssValue.CSSText);
			}
		}
		return value;
	}

	[SpecialName]
	public override CssValueKind GetValueKind()
	{
		return CssValueKind.TK_KEYWORD;
	}

	public override ConvertedType GetDefaultValue()
	{
		return CssKeywords.Values.None;
	}

	public override CssCache<ConvertedType> GetCache()
	{
		return cache;
	}

	static CssValueResolver()
	{
		cache = new CssCache<ConvertedType>();
		cache.Add(StringTable2.GetString2(-1499675363), CssKeywords.Values.None);
	}
}
