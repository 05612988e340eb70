/// <summary>
/// Reports readiness, enabled state, a dictionary context and an optional index.
/// </summary>
internal interface IStateProbe
{
  bool IsReady();
  bool IsEnabled();
  IMutableDictionary GetContext();
  int? GetOptionalIndex();
}
