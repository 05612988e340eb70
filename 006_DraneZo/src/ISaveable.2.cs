/// <summary>
/// Saves to a Stream or to a path string; a third overload takes a Stream with gwm options.
/// </summary>
internal interface ISaveable
{
	void Save(System.IO.Stream stream);

	void Save(string path);

	void Save(System.IO.Stream stream, gwm options);
}
