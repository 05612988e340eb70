/// <summary>
/// Writes a raw stream, or a named entry with a content type.
/// </summary>
internal interface IStreamWriter
{
	void WriteStream(System.IO.Stream stream);
	void WriteEntry(string name, string contentType, System.IO.Stream stream);
}
