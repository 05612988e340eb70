/// <summary>
/// On/off switch whose enabled state can be read and set.
/// </summary>
internal interface IToggle {
  bool IsEnabled();
  void SetEnabled(bool enabled);
}
