/*
 * Abstract base that starts with an empty item collection and forwards requests to an
 * ItemCollection4 supplied later through SetBinder. Dispatch calls that collection's DispatchAfter
 * with this host, so SetBinder must run before any Dispatch.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class BindingHost
{
    private ItemCollection4 _collection;
    private Collection<BindingItem> _items;

    public abstract void Accept(RequestContext2 context);
    protected BindingHost() => SetItems(new Collection<BindingItem>());

    public Collection<BindingItem> GetItems() => _items;
    private void SetItems(Collection<BindingItem> items)
    {
        _items = items;
    }

    protected void Dispatch(RequestContext2 context)
    {
        _collection.DispatchAfter(context, this);
    }

    internal void SetBinder(ItemCollection4 collection)
    {
        _collection = collection;
    }
}
