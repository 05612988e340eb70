/// <summary>
/// Describes an item by name and description and exposes its xtx metadata.
/// </summary>
interface IMetadataProvider
{
	string GetName();

	string GetDescription();

	xtx GetMetadata();
}
