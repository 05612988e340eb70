/// <summary>
/// String formatter specialised to values of type T, taking format options on each call.
/// </summary>
internal interface IFormatter3<T> : IStringFormatter {
  string Format ( T value, IFormatOptions options) ; 
}
