/// <summary>
/// Converts an hov source into a ytl through one Convert method.
/// </summary>
internal interface IConverter
{
	ytl Convert(hov source);
}
