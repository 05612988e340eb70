/// <summary>
/// Formats a wea value into an rwe result.
/// </summary>
internal interface IFormatter2
{
	rwe Format(wea value);
}
