/*
 * Identifier-valued, non-inherited property of kind TransformResult whose initial value is
 * DefaultKeyword. Three fixed keywords are mapped to palette values in a static registry. During
 * resolution it first computes the element's Transform property, and that result decides whether
 * the base identifier resolution runs at all.
 */
using System.Text;
using System.Drawing.Drawing2D;

internal sealed class TransformResultRule : IdentifierValueParserBase
{
	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580695505);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.TransformResult;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.DefaultKeyword;
	}

	public override Registry2<CssValue3> GetKeywordMap()
	{
		return TransformResultRule.keywordMap;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		// The Transform value is computed for the same element and boundary, looked up by its
		// property index.
		CssValue3 computed = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Transform));
		bool flag = computed == ValueCatalog.Palette.OverrideKeyword || computed == ValueCatalog.Palette.EmptyKeyword;
		CssValue3 result;
		// If Transform is OverrideKeyword or EmptyKeyword the declared value is ignored and
		// DefaultKeyword is returned; any other Transform value lets the base class resolve the
		// declared value.
		if (flag)
		{
			result = ValueCatalog.Palette.DefaultKeyword;
		}
		else
		{
			result = base.ResolveValue(element, engine, boundary, declaration, value, index);
		}
		return result;
	}

	private static Registry2<CssValue3> keywordMap;

	/// <summary>
	/// Runs once before first use of the type, filling the shared map with three fixed keyword
	/// strings mapped to the default, second and third palette keywords.
	/// </summary>
	static TransformResultRule()
	{
		Registry2<CssValue3> registry = new Registry2<CssValue3>();
		TransformResultRule.keywordMap = registry;
		registry.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.DefaultKeyword);
		TransformResultRule.keywordMap.Register(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.SecondKeyword);
		TransformResultRule.keywordMap.Register(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.ThirdKeyword);
	}
}
