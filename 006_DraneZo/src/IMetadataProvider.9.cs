/// <summary>
/// Returns font flags through its single GetMetadata method.
/// </summary>
internal interface IMetadataProvider
{
    FontFlags GetMetadata();
}
