/// <summary>
/// Contract with GetSource, which returns an IRenderTarget, and Resolve, which maps one
/// IRenderTarget to another.
/// </summary>
[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IBoundsProvider2
{
    IRenderTarget GetSource();
    IRenderTarget Resolve(IRenderTarget target);
}
