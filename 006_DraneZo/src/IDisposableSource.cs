/// <summary>
/// Disposable source whose Open method returns an OpenedSource to the caller.
/// </summary>
internal interface IDisposableSource : System.IDisposable

{
	OpenedSource Open();

}
