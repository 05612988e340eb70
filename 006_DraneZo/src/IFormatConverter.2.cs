/// <summary>
/// Converts a value to a target Type using a format provider, with a Try variant that does not
/// throw.
/// </summary>
internal interface IFormatConverter

{
	object Convert(object value, System.Type type, System.IFormatProvider provider);

	bool TryConvert(object value, System.Type type, System.IFormatProvider provider, out object result);

}
