/// <summary>
/// Converts a tgb source into a kb result through one method, Convert.
/// </summary>
internal interface IConverter2
{
	kb Convert(tgb source);
}
