/// <summary>
/// Sink that takes byte writes, can be reset, and returns a string from ReadAll.
/// </summary>
internal interface ITextSink
{
	void Reset();

	string ReadAll();

	int WriteBytes(byte[] buffer, int count);

	int WriteAll(byte[] buffer);
}
