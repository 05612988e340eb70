/*
 * Describes a non-inherited keyword property with four keywords in a static registry and
 * SymbolDefault as its initial value. ResolveValue handles the Initial keyword itself by returning
 * GetInitialValue, and passes every other value on to the base resolution.
 */
using System.Runtime.CompilerServices;

internal sealed class SymbolTypeDescriptor : NamedValueParser
{
	private static Registry2<CssValue3> keywords;

	/// <summary>
	/// Runs once per type, so all instances share one registry.
	/// </summary>
	static SymbolTypeDescriptor()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580579277), ValueCatalog.Palette.SymbolDefault);
		keywords.Add(StringDecoder2.GetString(1580664456), ValueCatalog.Palette.SymbolOption1);
		keywords.Add(StringDecoder2.GetString(1580681050), ValueCatalog.Palette.SymbolOption2);
		keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.SymbolOption3);
	}

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580725909);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.SymbolType;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.SymbolDefault;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int id)
	{
		// Initial is answered here with SymbolDefault, so the base resolution never sees it.
		if (value == (CssValue3)ValueCatalog.Palette.Initial)
		{
			return GetInitialValue();
		}
		return base.ResolveValue(element, engine, boundary, declaration, value, id);
	}
}
