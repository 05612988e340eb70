/// <summary>
/// Same int get and set pair as IIntProperty, declared as a separate interface.
/// </summary>
internal interface IIntValue
{
  int GetValue();

  void SetValue(int p0);
}
