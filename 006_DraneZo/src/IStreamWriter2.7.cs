/// <summary>
/// Startable writer that accepts aaid data and writes to a Stream.
/// </summary>
internal interface IStreamWriter2 : IStartable
{
	void WriteTo(System.IO.Stream stream);

	void Write(aaid data);
}
