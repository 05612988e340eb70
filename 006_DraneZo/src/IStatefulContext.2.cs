/// <summary>
/// DOM node that also exposes a context object and a separate state object.
/// </summary>
internal interface IStatefulContext : IDomNode
{
    hxc GetContext();
    aaim GetState();
}
