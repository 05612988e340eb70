/// <summary>
/// Advances one position and returns the character code there, or returns -1 without moving when
/// already at the last index.
/// </summary>
internal sealed class ValueCursor : CharCursor2
{
	public override int Flags()
	{
		if (position == length - 1)
		{
			return -1;
		}
		position++;
		return buffer[position];
	}
}
