/*
 * Collects strings and writes them with mos: an opening string, each item followed by a separator,
 * then a closing string.
 */
using System.Collections;

internal sealed class StringListWriter : ArrayList
{
	public StringListWriter()
	{
	}

	internal void WriteTo(BinaryWriterBase writer)
	{
		writer.mos(StringTable.GetString2(-231431801));
		for (int i = 0; i < base.Count; i++)
		{
			writer.mos((string)this[i]);
			writer.mos(StringTable.GetString2(-231421870));
		}
		writer.mos(StringTable.GetString2(-231431791));
	}
}
