/// <summary>
/// Single getter returning metadata as an IFlagReader.
/// </summary>
internal interface IMetadataProvider
{
    IFlagReader GetMetadata();
}
