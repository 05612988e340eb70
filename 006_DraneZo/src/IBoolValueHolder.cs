/// <summary>
/// An IPdfElement that carries one boolean value through a getter and setter.
/// </summary>
internal interface IBoolValueHolder : IPdfElement
{
  bool GetValue();

  void SetValue(bool value);
}
