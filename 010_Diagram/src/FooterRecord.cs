/*
 * Fixed token that passes 0, a table label and 1073741996 to its base, and reports type code 122.
 */
using System;

internal sealed class FooterRecord : LabeledIntToken
{
	public FooterRecord()
		: base(0, StringTable.GetString2(-231434046), 1073741996)
	{
	}

	protected override byte TypeCode()
	{
		return 122;
	}
}
