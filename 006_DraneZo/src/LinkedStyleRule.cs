/*
 * Describes a non-inherited style property of kind LinkedStyle that reports its key name and
 * starts from the palette's LinkedKeyword as its initial value.
 */
using System.Text;
using System.Runtime.CompilerServices;

internal sealed class LinkedStyleRule : ValueParserBase
{
	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580379063);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.LinkedStyle;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.LinkedKeyword;
	}
}
