/// <summary>
/// Converts an object to a target type using a format provider, either directly or try-style with
/// an out result.
/// </summary>
internal interface IFormatConverter
{
    object Convert(object value, System.Type targetType, System.IFormatProvider provider);
    bool TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}
