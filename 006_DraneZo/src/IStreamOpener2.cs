/// <summary>
/// Opens a named stream handle either from an existing stream or from a path.
/// </summary>
internal interface IStreamOpener2
{
	StreamHandle Open(System.IO.Stream stream, string name, OpenOptions options);
	StreamHandle Open(string path, string name, OpenOptions options);
}
