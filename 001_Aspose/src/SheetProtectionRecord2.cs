/*
 * Builds a record with tag 2151 whose payload encodes which actions a Protection allows.
 * ApplyProtection sets the size to 23, allocates Data of that size, writes fixed values into bytes
 * 0, 1, 12 and 14 to 18, and sets one bit in byte 19 or 20 for each enabled Allow property.
 */
#pragma warning disable


internal sealed class SheetProtectionRecord2 : TaggedBlock
{
	internal SheetProtectionRecord2()
	{
		SetTag((short)2151);
	}

	internal void ApplyProtection(Aspose.Cells.Protection protection)
	{
		// The size must be set first because GetSize decides the array length; each call replaces
		// Data with a new zeroed array.
		SetSize((short)23);
		Data = new byte[GetSize()];
		Data[0] = 103;
		Data[1] = 8;
		Data[12] = 2;
		Data[14] = 1;
		Data[15] = byte.MaxValue;
		Data[16] = byte.MaxValue;
		Data[17] = byte.MaxValue;
		Data[18] = byte.MaxValue;
		// Bits are ORed into zeroed bytes, so disabled options stay 0. Example: with only
		// AllowSorting and AllowFiltering enabled, Data[20] = 8 | 16 = 24 and Data[19] = 0.
		if (protection.AllowSelectingLockedCell)
		{
			Data[20] |= 4;
		}
		if (protection.AllowSelectingUnlockedCell)
		{
			Data[20] |= 64;
		}
		if (protection.AllowEditingObject)
		{
			Data[19] |= 1;
		}
		if (protection.AllowEditingScenario)
		{
			Data[19] |= 2;
		}
		if (protection.AllowFormattingCell)
		{
			Data[19] |= 4;
		}
		if (protection.AllowFormattingColumn)
		{
			Data[19] |= 8;
		}
		if (protection.AllowFormattingRow)
		{
			Data[19] |= 16;
		}
		if (protection.AllowInsertingColumn)
		{
			Data[19] |= 32;
		}
		if (protection.AllowInsertingHyperlink)
		{
			Data[19] |= 128;
		}
		if (protection.AllowInsertingRow)
		{
			Data[19] |= 64;
		}
		if (protection.AllowDeletingColumn)
		{
			Data[20] |= 1;
		}
		if (protection.AllowDeletingRow)
		{
			Data[20] |= 2;
		}
		if (protection.AllowSorting)
		{
			Data[20] |= 8;
		}
		if (protection.AllowFiltering)
		{
			Data[20] |= 16;
		}
		if (protection.AllowUsingPivotTable)
		{
			Data[20] |= 32;
		}
	}
}
