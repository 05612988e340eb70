/// <summary>
/// Mutable holder pairing a RecordPointer context with an integer offset that starts at zero.
/// </summary>
internal sealed class RecordHolder
{
	public RecordHolder()
	{
	}

	internal RecordPointer Context;

	internal int Offset = 0;
}
