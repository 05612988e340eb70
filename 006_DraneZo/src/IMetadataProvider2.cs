/// <summary>
/// Range source that also returns an IContentBuilder2 as its metadata.
/// </summary>
internal interface IMetadataProvider2 : IRangeSource
{
	IContentBuilder2 GetMetadata();
}
