/// <summary>
/// Combines rao and IValueReader with a generic GetValue that returns object.
/// </summary>
internal interface IValueProvider : rao, IValueReader
{
  object GetValue<T>();
}
