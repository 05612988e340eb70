/*
 * Keeps revision entries in a typed list, and reads a marker packet that requires the next element
 * from its source to be a PNG signature chunk.
 */
using System.Collections;

internal sealed class RevisionLog2 : CollectionBase
{
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public RevisionEntry this[int index] => (RevisionEntry)InnerList[index];

	internal RevisionLog2()
	{
	}

	public void AddEntry(RevisionEntry entry)
	{
		InnerList.Add(entry);
	}
}
internal sealed class MarkerPacket : ICustomElement
{
	private readonly PngSignatureChunk signature;

	public MarkerPacket(BlockSource source)
	{
		// Any other element makes the constructor throw an IOException whose message ends with
		// that element.
		ContextBase2 element = source.ReadNext();
		if (!(element is PngSignatureChunk chunk))
		{
			throw new System.IO.IOException(StringTable.Get(-301780050) + element);
		}
		signature = chunk;
	}
}
