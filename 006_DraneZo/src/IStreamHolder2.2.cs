/// <summary>
/// Disposable object node that exposes a zz stream.
/// </summary>
internal interface IStreamHolder2: IObjectNode, System.IDisposable
{
  zz GetStream();
}
