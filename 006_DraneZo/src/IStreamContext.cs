/// <summary>
/// Gives access to a stream's input, output and base streams and to its header map and length. It
/// lets render callbacks attach and detach, and writes entries through a filter.
/// </summary>
internal interface IStreamContext : System.IDisposable
{
	void Attach(RenderCallback callback);
	void Detach(RenderCallback callback);
	System.IO.Stream GetInputStream();
	System.IO.Stream GetBaseStream();
	INameValueMap GetHeader();
	long GetLength();
	System.IO.Stream GetOutputStream();
	void WriteEntry(IStreamFilter filter, INameValueMap parameters, System.IO.Stream stream);
}
