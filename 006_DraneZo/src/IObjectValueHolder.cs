/// <summary>
/// An IPdfElement carrying one untyped object value through a getter and setter.
/// </summary>
internal interface IObjectValueHolder : IPdfElement
{
  object GetValue();

  void SetValue(object value);
}
