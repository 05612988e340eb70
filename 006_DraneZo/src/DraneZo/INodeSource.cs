/*
 * Contract with a settable flag-provider stream, an enabled check, and child, root and resolve
 * lookups that take a text stream holder.
 */
namespace DraneZo;

internal interface INodeSource
{
    IFlagProvider GetStream();

    void SetStream(IFlagProvider provider);

    bool IsEnabled();

    INodeRef GetChild(ITextStreamHolder holder);

    IResolvedNode Resolve(ITextStreamHolder holder, ChildNode node);

    INodeRef GetRoot();
}
