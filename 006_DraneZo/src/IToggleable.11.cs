/// <summary>
/// Enabled flag that can be queried and changed.
/// </summary>
internal interface IToggleable {
  bool IsEnabled();
  void SetEnabled(bool enabled);
}
