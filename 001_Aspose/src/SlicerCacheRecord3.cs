/// <summary>
/// Builds a type 1077 record whose payload holds the slicer cache's name and then its source name,
/// each present one taking two bytes per character plus four; a null name is left out.
/// </summary>
internal sealed class SlicerCacheRecord3 : RecordBase
{
	internal SlicerCacheRecord3(Aspose.Cells.Slicers.SlicerCache slicerCache)
	{
		syh = 1077;
		int size = 0;
		string name = slicerCache.Name;
		if (name != null)
		{
			size += name.Length * 2 + 4;
		}
		name = slicerCache.SourceName;
		if (name != null)
		{
			size += name.Length * 2 + 4;
		}
		syg = new byte[size];
		int offset = 0;
		name = slicerCache.Name;
		if (name != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, name);
		}
		name = slicerCache.SourceName;
		if (name != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, name);
		}
	}
}
