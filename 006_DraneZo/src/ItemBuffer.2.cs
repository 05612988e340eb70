/*
 * Holds text layout runs, process states, an owner and a count.
 */
#pragma warning disable 1591
internal sealed class ItemBuffer
{
	public TextLayoutRun[] Items;

	public BufferOwner Owner;

	public int Count;

	public ProcessState[] Entries;
}
