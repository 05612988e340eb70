/// <summary>
/// Builds a four-byte tagged record that holds the given flags in byte 2; ApplyFrameFlags ORs 4
/// into byte 0 when the frame reports its auto flag.
/// </summary>
internal sealed class ChartFrameFlagsRecord : TaggedBlock
{
	internal ChartFrameFlagsRecord(byte flags)
	{
		base.SetTag(4146);
		base.SetSize(4);
		base.Data = new byte[4];
		base.Data[2] = flags;
	}

	internal void ApplyFrameFlags(Aspose.Cells.Charts.ChartFrame frame)
	{
		if (frame.HasAutoFlag())
		{
			this.Data[0] |= 4;
		}
	}
}
