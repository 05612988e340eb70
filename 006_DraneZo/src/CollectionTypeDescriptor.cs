/*
 * Describes a non-inherited, keyword-valued style property. A static registry maps three decoded
 * keyword strings to palette values, and the initial value is CollectionDefault, the first of
 * them; the key name also comes from StringDecoder2.
 */
using System.Runtime.CompilerServices;

internal sealed class CollectionTypeDescriptor : NamedValueParser
{
	private static readonly Registry2<CssValue3> keywords;

	/// <summary>
	/// Runs once per type, so every GetKeywords call returns the same shared registry.
	/// </summary>
	static CollectionTypeDescriptor()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580698672), ValueCatalog.Palette.CollectionDefault);
		keywords.Add(StringDecoder2.GetString(1580719670), ValueCatalog.Palette.CollectionOption1);
		keywords.Add(StringDecoder2.GetString(1580412078), ValueCatalog.Palette.CollectionOption2);
	}

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580376740);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.CollectionType;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.CollectionDefault;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}
}
