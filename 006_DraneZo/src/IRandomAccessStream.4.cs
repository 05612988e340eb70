/// <summary>
/// Stream wrapper exposing its base stream, buffer, position, length, progress, read and seek
/// capabilities, seeking and flushing.
/// </summary>
internal interface IRandomAccessStream
{
	dpj GetBaseStream();

	IDataBlob GetBuffer();

	bool CanRead();

	long GetPosition();

	long GetLength();

	double GetProgress();

	bool CanSeek();

	void SeekTo(long offset, System.IO.SeekOrigin origin);

	void Flush();
}
