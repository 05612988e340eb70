/// <summary>
/// Stream with rewind, total length and creation of a reader.
/// </summary>
internal interface IPositionedStream
{
	void Rewind();

	long GetLength();

	EventArgsA CreateReader();
}
