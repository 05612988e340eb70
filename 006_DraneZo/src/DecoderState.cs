/*
 * Mutable state record with an active flag, seventeen uint counters, and arrays of counters,
 * indices, bytes, links and DigestState entries. The constructor sets Active to false, zeroes
 * every counter and nulls Counters, Indices, Links and Digests. Release walks the Digests tree
 * down to each LayoutBounds, drops its data, then drops the Digests, Links and Indices references.
 */
using System.Diagnostics.CodeAnalysis;
internal sealed class DecoderState
{
	public bool Active;

	public uint Counter1;

	public uint Counter2;

	public uint Counter3;

	public uint Counter4;

	public uint Counter5;

	public uint Counter6;

	public uint Counter7;

	public uint Counter8;

	public uint Counter9;

	public uint Counter10;

	public uint[] Counters;

	public uint Counter11;

	public uint Counter12;

	public uint Counter13;

	public uint Counter14;

	public uint Counter15;

	public uint Counter16;

	public uint Counter17;

	public int[] Indices;

	public byte[] Bytes;

	public int[] Links;

	public DigestState[] Digests;

	public DecoderState()
	{
		Active = false;
		Counter1 = 0u;
		Counter2 = 0u;
		Counter3 = 0u;
		Counter4 = 0u;
		Counter5 = 0u;
		Counter6 = 0u;
		Counter7 = 0u;
		Counter8 = 0u;
		Counter9 = 0u;
		Counter10 = 0u;
		uint value = (Counter12 = (Counter14 = (Counter13 = (Counter15 = 0u))));
		Counter11 = value;
		Counter16 = 0u;
		Counter17 = 0u;
		Counters = null;
		Indices = null;
		Links = null;
		Digests = null;
	}

	public void Release()
	{
		// Expects Digests and every nested array to be non-null. A second Release after Digests
		// has been cleared would throw on this null array.
		DigestState[] digests = Digests;
		foreach (DigestState digest in digests)
		{
			TableHeader[] blocks = digest.Blocks;
			foreach (TableHeader header in blocks)
			{
				RecordLayout2[] entries = header.entries;
				foreach (RecordLayout2 layout in entries)
				{
					LayoutBounds[] boundsList = layout.bounds;
					foreach (LayoutBounds bounds in boundsList)
					{
						// Only each bounds record's data payload is released; Bytes and Counters
						// are left as they are.
						bounds.data = null;
					}
				}
			}
		}
		Digests = null;
		Links = null;
		Indices = null;
	}
}
