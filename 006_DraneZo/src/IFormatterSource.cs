/// <summary>
/// Looks up a formatter by its string name.
/// </summary>
internal interface IFormatterSource
{
	ypu GetFormatter(string name);
}
