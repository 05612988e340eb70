/// <summary>
/// Exposes a reader source, a raw stream, an integer length and an open state.
/// </summary>
internal interface IStreamSource

{
	StreamReaderSource GetReader();

	System.IO.Stream GetStream();

	int GetLength();

	bool IsOpen();

}
