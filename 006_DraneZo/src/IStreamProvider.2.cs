/// <summary>
/// Exposes a Stream and seeks by an int offset, with a flag marking the offset as relative.
/// </summary>
internal interface IStreamProvider

{
	System.IO.Stream GetStream();

	void Seek(int offset, bool relative);

}
