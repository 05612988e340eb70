/*
 * Fixed token type that passes 1, the label Sp and 1073741961 to LabeledIntToken, and reports type
 * code 122.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Authentication;

internal sealed class TextRecordType : LabeledIntToken
{
	public TextRecordType() : base(1, "Sp", 1073741961)
	{
	}

	[SpecialName]
	protected override byte TypeCode()
	{
		return 122;
	}
}
