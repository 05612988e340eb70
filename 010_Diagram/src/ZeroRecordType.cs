/*
 * Configures LabeledIntToken with 0, a string-table label and a fixed number; TypeCode returns
 * 0x7a.
 */
using System;

internal sealed class ZeroRecordType : LabeledIntToken
{
	public ZeroRecordType() : base(0, StringTable.GetString2(-231447336), 1073742005)
	{
	}

	protected override byte TypeCode()
	{
		return 0x7a;
	}
}
