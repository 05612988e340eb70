/// <summary>
/// Saves to a stream, a path, or a stream with yol options.
/// </summary>
internal interface IStreamWriter
{
	void Save(global::System.IO.Stream stream);

	void Save(string path);

	void Save(global::System.IO.Stream stream, yol options);
}
