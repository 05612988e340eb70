/// <summary>
/// Converts one value into a metadata result.
/// </summary>
internal interface IUnitConverter
{
	IMetadata2 Convert(rzx value);
}
