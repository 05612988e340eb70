/// <summary>
/// Converts a value to a target type using a format provider; TryConvert reports success through
/// its bool and hands back the value through an out result.
/// </summary>
internal interface IValueConverter3
{
	object Convert(object value, System.Type targetType, System.IFormatProvider provider);
	bool TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}
