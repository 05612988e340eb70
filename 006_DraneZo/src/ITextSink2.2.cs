/// <summary>
/// Sink that takes byte chunks, exposes a string key and commits.
/// </summary>
internal interface ITextSink2 {
	void Commit();

	string GetKey();

	int WriteChunk(byte[] p0, int p1);

	int WriteAll(byte[] p0);
}
