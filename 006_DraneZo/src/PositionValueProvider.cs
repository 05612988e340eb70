/*
 * Supplies a fixed keyword table for a property of kind Position that, unlike the other providers
 * here, is not inherited. The static constructor registers ten keyword-to-value pairs once per
 * type. GetKeywords returns that one shared registry, and GetInitialValue returns Palette.Default,
 * the value bound to the first entry.
 */
using System;

internal sealed class PositionValueProvider : NamedValueParser
{
	#region Fields
	private static Registry2<CssValue3> keywords;
	#endregion

	#region Constructor
	static PositionValueProvider()
	{
		keywords = new Registry2<CssValue3>();
		// This first key uses the same decoder code that KeywordValueProvider registers for
		// Palette.Default, so both tables accept that keyword with the same value.
		keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Default);
		keywords.Add(StringDecoder2.GetString(1580664456), ValueCatalog.Palette.PositionValue1);
		keywords.Add(StringDecoder2.GetString(1580722214), ValueCatalog.Palette.PositionValue2);
		keywords.Add(StringDecoder2.GetString(1580722229), ValueCatalog.Palette.PositionValue3);
		keywords.Add(StringDecoder2.GetString(1580722376), ValueCatalog.Palette.PositionValue4);
		keywords.Add(StringDecoder2.GetString(1580722396), ValueCatalog.Palette.PositionValue5);
		keywords.Add(StringDecoder2.GetString(1580722387), ValueCatalog.Palette.PositionValue6);
		keywords.Add(StringDecoder2.GetString(1580722313), ValueCatalog.Palette.PositionValue7);
		keywords.Add(StringDecoder2.GetString(1580722406), ValueCatalog.Palette.PositionValue8);
		keywords.Add(StringDecoder2.GetString(1580722426), ValueCatalog.Palette.PositionValue9);
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <value>The name.</value>
	public override System.String GetKeyName()
	{
		return StringDecoder2.GetString(1580377516);
	}

	/// <summary>
	/// Gets the type ID.
	/// </summary>
	/// <value>The type ID.</value>
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Position;
	}

	/// <summary>
	/// Returns false here, where the border, keyword and standard providers return true.
	/// </summary>
	public override System.Boolean IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Default;
	}
	
	#endregion

	#region Implementation

	/// <summary>
	/// Gets the members.
	/// </summary>
	/// <returns></returns>
	public override Registry2<CssValue3> GetKeywords()
	{
		// The same static instance is returned on every call, so all position providers see
		// identical entries.
		return keywords;
	}

	#endregion
}
