/// <summary>
/// Disposable, COM-visible source that returns a response for a request.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Full)]
internal interface IResponseStream : System.IDisposable
{
	svy GetResponse(wbk request);
}
