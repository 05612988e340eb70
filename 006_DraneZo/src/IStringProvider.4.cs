/// <summary>
/// Returns a string through GetValue.
/// </summary>
internal interface IStringProvider
{
	string GetValue();
}
