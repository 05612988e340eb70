/*
 * A base context that keeps the IPageSource given at construction and passes the loader on to
 * ContextBase. GetHandle returns that source, and in this class only the constructor sets it.
 */
using System.Runtime.CompilerServices;

internal abstract class ContextHolderBase : ContextBase
{
    private IPageSource _pageSource;

    protected ContextHolderBase(IPageSource pageSource, IResourceLoader2 loader)
        : base(loader)
    {
        SetHandle(pageSource);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public IPageSource GetHandle()
    {
        return _pageSource;
    }

    private void SetHandle(IPageSource pageSource)
    {
        _pageSource = pageSource;
    }
}
