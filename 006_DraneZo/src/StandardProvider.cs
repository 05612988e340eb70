/*
 * Describes an inheritable property of kind Standard whose initial value is Palette.Default;
 * keyword handling comes entirely from the KeywordParser base.
 */
using System;

internal sealed class StandardProvider : KeywordParser
{
	#region Properties

	public override System.String GetKeyName()
	{
		return StringDecoder2.GetString(1580455509);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Standard;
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
}
