/// <summary>
/// On/off switch with a getter and a setter.
/// </summary>
internal interface ISwitchable
{
  bool IsOn();
  void SetOn(bool value);
}
