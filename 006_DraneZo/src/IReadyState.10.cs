/// <summary>
/// Reports through IsReady whether the implementer is ready.
/// </summary>
internal interface IReadyState
{
  bool IsReady();
}
