/*
 * Token with fixed base arguments 3, a table string and 1073741987, and a type code of 122.
 */
using System;

internal sealed class MarkerRecord : LabeledIntToken
{
	public MarkerRecord() : base(3, StringTable.GetString2(-231447596), 1073741987)
	{
	}

	protected override byte TypeCode()
	{
		return 122;
	}
}
