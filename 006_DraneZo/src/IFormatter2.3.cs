/// <summary>
/// Formats an object as a string and exposes a coy formatter.
/// </summary>
internal interface IFormatter2
{
	string FormatValue(object target);

	coy GetFormatter();
}
