/*
 * Supplies the keyword table for an inheritable property of kind Keyword. Because it derives from
 * CssValueReader, a measurement of kind 35 is looked up in the five-entry registry built by the
 * static constructor, and kind 36 is parsed as a color. GetInitialValue returns Palette.Default,
 * which is also the value of the first entry, so the initial value is a valid keyword.
 */
using System;

internal sealed class KeywordValueProvider : CssValueReader
{
	#region Fields

	private static Registry2<CssValue3> keywords;

	#endregion

	#region Constructor

	/// <summary>
	/// Runs once per type, so every instance shares this registry.
	/// </summary>
	static KeywordValueProvider()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Default);
		keywords.Add(StringDecoder2.GetString(1580726392), ValueCatalog.Palette.KeywordValue1);
		keywords.Add(StringDecoder2.GetString(1580694787), ValueCatalog.Palette.KeywordValue2);
		keywords.Add(StringDecoder2.GetString(1580409027), ValueCatalog.Palette.KeywordValue3);
		keywords.Add(StringDecoder2.GetString(1580409043), ValueCatalog.Palette.KeywordValue4);
	}

	#endregion
	
	#region Properties

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <value>The name.</value>
	public override System.String GetKeyName()
	{
		return StringDecoder2.GetString(1580379941);
	}

	/// <summary>
	/// Gets the type ID.
	/// </summary>
	/// <value>The type ID.</value>
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Keyword;
	}

	public override System.Boolean IsInherited()
	{
		return true;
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
		return keywords;
	}
	#endregion
}
