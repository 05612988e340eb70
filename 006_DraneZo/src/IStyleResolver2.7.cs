/// <summary>
/// Resolves an obh source into an item registry.
/// </summary>
internal interface IStyleResolver2
{
    IItemRegistry Resolve(obh source);
}
