/*
 * Labeled integer token built with fixed base arguments; its TypeCode override returns 0x7a.
 */
using System;

internal sealed class FixedSizeRecord2 : LabeledIntToken
{
	
	public FixedSizeRecord2() : base(0, StringTable.GetString2(-231434106), 0x400000A6)
	{
	}

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte TypeCode()
    {
      return 0x7a;
    }
}
