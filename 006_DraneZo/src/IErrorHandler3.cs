/// <summary>
/// Event-style handler that receives either an IO exception or a numeric error code, together with
/// the sender.
/// </summary>
internal interface IErrorHandler3: IEventBase
{
  void OnError(object sender, System.IO.IOException exception);
  void OnErrorCode(object sender, int code);
}
