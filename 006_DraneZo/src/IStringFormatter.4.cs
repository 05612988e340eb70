/// <summary>
/// Formats an object as a string and exposes its settings.
/// </summary>
internal interface IStringFormatter
{
	string Format(object p0);

	fgt GetSettings();
}
