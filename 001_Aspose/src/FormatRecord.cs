/// <summary>
/// Builds a 4-byte block with tag 4160, group flag bits in byte 0 and byte 2 set to 18.
/// </summary>
internal sealed class FormatRecord : TaggedBlock
{
	internal FormatRecord(SeriesGroup3 group)
	{
		SetTag(4160);
		SetSize(4);
		Data = new byte[4];
		if (group.bncw())
		{
			Data[0] = 1;
		}
		if (group.bncu())
		{
			Data[0] |= 2;
		}
		Data[2] = 18;
	}
}
