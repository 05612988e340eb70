/// <summary>
/// Abstract plugin for rch items whose single operation, Bind, takes an fda&lt;rch&gt; target and
/// is left to subclasses.
/// </summary>
internal abstract class CollectionBinderBase : IPlugin2<rch>
{
    public abstract void Bind(fda<rch> target);
}
