/*
 * Reads a tagged, length-prefixed message into Header (field 1) and Section (field 2). Reading
 * stops at a tag of kind 0. Unknown fields are skipped by their payload, so later fields still
 * parse. A repeated field overwrites the earlier value, and MergeFrom returns the same instance.
 */
#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal sealed class ListTableDefinition
{
	internal CellRef Header;

	internal SectionRecord Section;

	public ListTableDefinition()
	{
	}

	internal ListTableDefinition MergeFrom(RecordReader4 reader)
	{
		reader.ReadLengthAndPush();
		while (true)
		{
			ParseToken token = reader.ReadTag();
			long num = token.Kind;
			if (num != 0)
			{
				switch (num)
				{
				case 1L:
					Header = CellRef.awwp(reader);
					break;
				case 2L:
				{
					SectionRecord record = new SectionRecord();
					Section = record.ReadFrom(reader);
					break;
				}
				default:
					reader.SkipField(token.Payload);
					break;
				}
				continue;
			}
			break;
		}
		return this;
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
