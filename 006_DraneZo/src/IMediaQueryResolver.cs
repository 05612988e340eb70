/// <summary>
/// Resolves an item source to a FontFileInfo.
/// </summary>
internal interface IMediaQueryResolver
{
    FontFileInfo Resolve(IItemSource source);
}
