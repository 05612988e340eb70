/// <summary>
/// Reads and writes one int value through a paired getter and setter.
/// </summary>
internal interface IIntProperty
{
  int GetValue();

  void SetValue(int p0);
}
