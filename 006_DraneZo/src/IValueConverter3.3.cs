/// <summary>
/// Converts a yrd value into an lyr.
/// </summary>
internal interface IValueConverter3
{
	lyr ConvertValue(yrd value);
}
