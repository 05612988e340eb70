/// <summary>
/// Holds a cell reference and three flags. MergeFrom reads tags until kind 0, fills fields 1 to 4,
/// skips any other field, and returns itself.
/// </summary>
internal sealed class ProtoMessage
{
	internal CellRef cellRef;
	internal bool Enabled;
	internal bool Visible;
	internal bool Locked;

	public ProtoMessage()
	{
	}

	internal ProtoMessage MergeFrom(RecordReader4 c)
	{
		c.BeginMessage();
		while (true)
		{
			ParseToken e = c.ReadTag();
			switch (e.Kind)
			{
			case 0:
				return this;
			case 1:
				cellRef = CellRef.Read(c);
				continue;
			case 2:
				Enabled = c.ReadBool();
				continue;
			case 3:
				Visible = c.ReadBool();
				continue;
			case 4:
				Locked = c.ReadBool();
				continue;
			}
			c.SkipField(e.Payload);
		}
	}
}
