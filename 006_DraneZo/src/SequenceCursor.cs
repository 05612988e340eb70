/// <summary>
/// Forward cursor over a BufferChain: starting at -1, MoveNext advances to 0 first and stops at
/// CurrentLength() - 1, rereading the length on each call.
/// </summary>
internal class SequenceCursor
{
	protected BufferChain source;

	protected int position;

	public SequenceCursor(BufferChain chain)
	{
		source = chain;
		position = -1;
	}

	public bool MoveNext()
	{
		if (position < source.CurrentLength() - 1)
		{
			position++;
			return true;
		}
		return false;
	}

	public int GetPosition()
	{
		return position;
	}

	public long GetLength()
	{
		return source.CurrentLength();
	}

	public BufferChain GetSource()
	{
		return source;
	}
}
