/// <summary>
/// Disposable font source that opens an IStreamHandle from a StreamRequest.
/// </summary>
internal interface IStreamSession:IFontSource,System.IDisposable{IStreamHandle OpenStream(StreamRequest request);}
