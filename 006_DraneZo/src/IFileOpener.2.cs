/// <summary>
/// Disposable opener that opens a path, optionally for writing.
/// </summary>
internal interface IFileOpener : System.IDisposable
{
	pga Open(string path, bool writable);
}
