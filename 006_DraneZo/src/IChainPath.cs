/*
 * Extends IPathSink with resolving a qho from a color profile provider and a chain, cloning
 * itself, and getting or replacing its list of IChainable items.
 */
using DraneZo;

internal interface IChainPath : IPathSink
{
    qho Resolve(IColorProfileProvider provider, IChainable chain);
    IChainPath Clone();
    System.Collections.Generic.List<IChainable> GetItems();
    void SetItems(System.Collections.Generic.List<IChainable> items);
}
