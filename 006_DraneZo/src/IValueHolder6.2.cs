/// <summary>
/// Exposes a single value as an object.
/// </summary>
internal interface IValueHolder6
{
  object GetValue();
}
