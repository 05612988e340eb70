/// <summary>
/// Abstract base that holds one private ContentInfo reference for its own use.
/// </summary>
internal abstract class CacheHolder
{
    private ContentInfo contentInfo;
}
