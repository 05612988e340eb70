/// <summary>
/// Disposable, COM-visible store that opens named streams by MIME type, optionally at an index, and
/// takes them back through CloseStream.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IResourceStore : System.IDisposable {
	System.IO.Stream OpenStream(string name, string mimeType);
	System.IO.Stream OpenStream(string name, string mimeType, int index);
	void CloseStream(System.IO.Stream stream);
}
