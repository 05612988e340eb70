/// <summary>
/// Opens a Stream by resource name and reports availability through IsAvailable.
/// </summary>
internal interface IResourceStreamProvider
{
	System.IO.Stream OpenStream(string name);

	bool IsAvailable();
}
