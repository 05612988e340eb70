/// <summary>
/// Builds a 4-byte tagged block whose first byte carries two flag bits taken from the group.
/// </summary>
internal sealed class RecordHeaderWriter : TaggedBlock
{
	internal RecordHeaderWriter(SeriesGroup3 group)
	{
		SetTag(4158);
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
