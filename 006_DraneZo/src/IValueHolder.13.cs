/// <summary>
/// Exposes a single object value.
/// </summary>
internal interface IValueHolder {
  object GetValue();
}
