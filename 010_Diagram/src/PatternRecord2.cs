/*
 * A LabeledIntToken built with fixed arguments 3, a string-table label and 1073741956; its type
 * code is 122.
 */
using System;
using System.Drawing.Imaging;

internal sealed class PatternRecord2 : LabeledIntToken
{
	public PatternRecord2() : base(3, StringTable.GetString2(-231447348), 1073741956)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte TypeCode()
	{
		return 122;
	}
}
