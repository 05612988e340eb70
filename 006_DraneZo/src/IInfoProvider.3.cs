/// <summary>
/// Single method that returns an array of ResourceMetadata.
/// </summary>
interface IInfoProvider
{
    ResourceMetadata[] GetInfos();
}
