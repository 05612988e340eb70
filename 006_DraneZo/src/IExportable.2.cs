/// <summary>
/// Saves to a stream or to a file path and reports an extension string.
/// </summary>
internal interface IExportable
{
	string GetExtension();

	void Save(System.IO.Stream stream);

	void Save(string path);
}
