/// <summary>
/// Opens named streams by mode, optionally with a buffer size, closes them again, and is itself
/// disposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IStreamProvider3 : System.IDisposable
{
	System.IO.Stream OpenStream(string name, string mode);
	System.IO.Stream OpenStream(string name, string mode, int bufferSize);
	void CloseStream(System.IO.Stream stream);
}
