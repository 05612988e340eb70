/// <summary>
/// Converts a value to a target type with a format provider. TryConvert returns a success flag and
/// passes the value out.
/// </summary>
internal interface IConverter3 {
  object Convert(object value, System.Type type, System.IFormatProvider provider);
  bool TryConvert(object value, System.Type type, System.IFormatProvider provider, out object result);
}
