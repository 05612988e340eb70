/// <summary>
/// Holds one float scale, 1 by default, and merges it from a tag-based record stream.
/// </summary>
internal sealed class ScaleMessage
{
	internal float Scale;

	internal ScaleMessage()
	{
		Scale = 1f;
	}

	internal void MergeFrom(RecordReader4 c)
	{
		c.ReadLengthAndPush();
		// Reads tags until kind 0 ends the record; kind 2 sets Scale, with the last occurrence
		// winning, and every other kind is skipped by its payload.
		while (true)
		{
			ParseToken token = c.ReadTag();
			switch (token.Kind)
			{
			case 0:
				return;
			case 2:
				Scale = c.ReadFloat();
				break;
			default:
				c.SkipField(token.Payload);
				break;
			}
		}
	}
}
