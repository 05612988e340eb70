/*
 * Describes a style property whose keywords come from a static registry filled once, in the static
 * constructor, with seven entries. One of those entries is also the property's initial value. When
 * a value is computed, the base computation runs first. A length result is then accepted only with
 * primitive type 1, while every other kind of value passes through unchanged.
 */
using System.Runtime.CompilerServices;

internal sealed class OperatorTokenInfo : ResolverBase4
{
	private static Registry2<CssValue3> keywords;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580657057);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)268;
	}

	[SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afon;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return keywords;
	}

	public override CssValue3 ComputeValue(IMeasurement A_0, StyleEngine A_1)
	{
		CssValue3 val = base.ComputeValue(A_0, A_1);
		// The cast is valid because a CssLength3 is treated as a primitive value here; a length of
		// any other primitive type is rejected.
		if (val is CssLength3 && ((CssPrimitiveValue)(object)val).PrimitiveType != 1)
		{
			// The exception is built from the measurement's Int16 value.
			throw CharUtils.InvalidValue(A_0.GetInt16());
		}
		return val;
	}

	static OperatorTokenInfo()
	{
		keywords = new Registry2<CssValue3>();
		keywords.fauj(StringDecoder2.GetString(1580456386), ValueCatalog.Palette.afpz);
		keywords.fauj(StringDecoder2.GetString(1580456401), ValueCatalog.Palette.afqa);
		keywords.fauj(StringDecoder2.GetString(1580679283), ValueCatalog.Palette.afon);
		keywords.fauj(StringDecoder2.GetString(1580456426), ValueCatalog.Palette.afqb);
		keywords.fauj(StringDecoder2.GetString(1580456447), ValueCatalog.Palette.afqc);
		keywords.fauj(StringDecoder2.GetString(1580456434), ValueCatalog.Palette.afqd);
		keywords.fauj(StringDecoder2.GetString(1580456321), ValueCatalog.Palette.afqe);
	}
}
