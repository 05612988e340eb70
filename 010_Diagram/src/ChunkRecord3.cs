/*
 * Fixed token that passes 0, a table label and 1073741994 to its base, and reports type code 122.
 */
using System;

internal sealed class ChunkRecord3 : LabeledIntToken
{
	public ChunkRecord3()
		: base(0, StringTable.GetString2(-231447921), 1073741994)
	{
	}

	protected override byte TypeCode()
	{
		return 122;
	}
}
