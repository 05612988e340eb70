/*
 * A LabeledIntToken fixed to 3, a string-table text and 1073741986, with type code 122.
 */
using System;

internal sealed class ValueRecordTwo : LabeledIntToken
{
	protected override byte TypeCode()
	{
		return 122;
	}

	public ValueRecordTwo()
		: base(3, StringTable.GetString2(-231447611), 1073741986)
	{
	}
}
