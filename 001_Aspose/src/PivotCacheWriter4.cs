/// <summary>
/// Fills this record's data for one pivot table. The buffer is sized to 20 bytes plus the encoded
/// name. It then holds fixed header bytes, a cache flag byte, a versioning flag byte, two version
/// bytes, the name, and a trailer marker placed right after the name.
/// </summary>
internal sealed class PivotCacheWriter4 : TaggedBlock
{
	internal PivotCacheWriter4()
	{
		SetTag((short)2050);
	}

	internal void WritePivotTable(Aspose.Cells.Pivot.PivotTable pivotTable)
	{
		string name = pivotTable.Name;
		SetSize((short)(20 + StringCodec.GetEncodedLength(name)));
		Data = new byte[GetSize()];
		Data[0] = 2;
		Data[1] = 8;
		int num = 4;
		Data[num] = 1;
		num += 2;
		int num2 = 0;
		Aspose.Cells.Pivot.PivotCache cache = pivotTable.Cache;
		// Cache flag bits are refresh 1, invalid 2 and HasTensorEx 4; for example, refresh plus
		// HasTensorEx gives 5.
		if (cache.IsRefreshEnabled())
		{
			num2++;
		}
		if (cache.IsInvalid())
		{
			num2 += 2;
		}
		if (cache.HasTensorEx())
		{
			num2 += 4;
		}
		Data[num] = (byte)num2;
		num += 2;
		num2 = 0;
		if (pivotTable.Versioning.HasExtendedFlag())
		{
			num2++;
		}
		Data[num] = (byte)num2;
		num += 4;
		Data[num] = (byte)pivotTable.Versioning.GetLastUpdatedVersion(true);
		num++;
		Data[num] = (byte)pivotTable.Versioning.GetMinUpdatableVersion(true);
		num++;
		Data[num] = 16;
		num += 2;
		num += StringCodec.Write(Data, num, name);
		if (pivotTable.HasTrailer)
		{
			Data[num] = 1;
		}
	}
}
