/*
 * Describes one inheritable property of kind BorderStyle whose values come from a fixed keyword
 * table. The static constructor fills a single registry with seven keyword-to-value pairs, and
 * GetKeywords hands that same registry to every caller. GetInitialValue returns BorderValue1, the
 * value bound to the first keyword.
 */
using System;

internal sealed class BorderValueProvider : NamedValueParser
{
	#region Fields
	private static Registry2<CssValue3> keywords;
	#endregion

	#region Constructor
	/// <summary>
	/// Runs once per type, before the first use, so every instance shares this registry rather than
	/// building its own.
	/// </summary>
	static BorderValueProvider()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.BorderValue1);
		keywords.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.BorderValue2);
		keywords.Add(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.BorderValue3);
		keywords.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.BorderValue4);
		keywords.Add(StringDecoder2.GetString(1580409836), ValueCatalog.Palette.BorderValue5);
		keywords.Add(StringDecoder2.GetString(1580409844), ValueCatalog.Palette.BorderValue6);
		keywords.Add(StringDecoder2.GetString(1580409757), ValueCatalog.Palette.BorderValue7);
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <value>The name.</value>
	public override System.String GetKeyName()
	{
		return StringDecoder2.GetString(1580378270);
	}

	/// <summary>
	/// Gets the type ID.
	/// </summary>
	/// <value>The type ID.</value>
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.BorderStyle;
	}

	public override System.Boolean IsInherited()
	{
		return true;
	}

	/// <summary>
	/// This is the same value the table binds to its first keyword, so the initial value is itself
	/// one of the listed keywords.
	/// </summary>
	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.BorderValue1;
	}
	#endregion

	#region Implementation

	/// <summary>
	/// Gets the members.
	/// </summary>
	/// <returns></returns>
	public override Registry2<CssValue3> GetKeywords()
	{
		// Returns the shared static instance rather than a copy, so every provider of this type
		// sees the same entries.
		return keywords;
	}
	#endregion
}
