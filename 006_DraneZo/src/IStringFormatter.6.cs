/// <summary>
/// Formats a string; a bool flag chooses whether to escape it.
/// </summary>
internal interface IStringFormatter
{
	string Format(string value, bool escape);
}
