/// <summary>
/// Formats an int as a string, optionally in upper case.
/// </summary>
internal interface IStringFormatter
{
	string Format(int value);

	string Format(int value, bool upperCase);
}
