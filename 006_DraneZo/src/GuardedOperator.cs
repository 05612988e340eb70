/*
 * Describes one style property: its key, value kind, initial value and keyword registry. It
 * reports false from the inherited flag query. During resolution it replaces one specific palette
 * value with the initial value and defers every other value to the base resolver.
 */
using System.Runtime.CompilerServices;

internal sealed class GuardedOperator : NamedValueParser
{
	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580692386);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)57;
	}

	[SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afni;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return ValueCatalog.Lookups.jj.afma;
	}

	public override CssValue3 ResolveValue(Element6 A_0, StyleEngine A_1, TextBoundary A_2, CssStyleDeclaration A_3, CssValue3 A_4, int A_5)
	{
		// Reference comparison: only the exact afpb instance is mapped to afni.
		if (A_4 == ValueCatalog.Palette.afpb)
		{
			return ValueCatalog.Palette.afni;
		}
		return base.ResolveValue(A_0, A_1, A_2, A_3, A_4, A_5);
	}
}
