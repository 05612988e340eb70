/// <summary>
/// Reads one KeyedValue for a given DataKey.
/// </summary>
internal interface IMetadataReader
{
	KeyedValue ReadMetadata(DataKey key);
}
