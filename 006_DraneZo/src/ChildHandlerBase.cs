/// <summary>
/// Abstract base that satisfies IAttachable&lt;xtx&gt; by leaving Attach(ngw&lt;xtx&gt;) to each
/// subclass.
/// </summary>
internal abstract class ChildHandlerBase : IAttachable<xtx>
{
    public abstract void Attach(ngw<xtx> target);
}
