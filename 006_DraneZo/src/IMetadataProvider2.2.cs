/// <summary>
/// Single getter returning an ICache.
/// </summary>
internal interface IMetadataProvider2
{
	ICache GetCache();
}
