/// <summary>
/// Converts a value to a target Type with a format provider, either by returning the result or
/// through a Try form that returns a bool and hands the value back in an out parameter.
/// </summary>
internal interface IFormatConverter
{
	object Convert(object value, System.Type targetType, System.IFormatProvider provider);
	bool TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}
