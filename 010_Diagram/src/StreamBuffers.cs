/*
 * Holds an EndianReader and a boolean flag given to the constructor, alongside offset,
 * record-table and three MemoryStream fields.
 */
using System.IO;

internal sealed class StreamBuffers
{
	private EndianReader reader;

	private bool flag;

	private int[] offsets;

	private RecordTable2 recordTable;

	private MemoryStream primaryStream;

	private MemoryStream secondaryStream;

	private MemoryStream tertiaryStream;

	internal StreamBuffers(EndianReader reader, bool flag)
	{
		this.reader = reader;
		this.flag = flag;
	}
}
