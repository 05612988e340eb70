/*
 * Exposes a Node4 as the INamespaceResolver service and forwards each prefix lookup to it
 * unchanged.
 */
using System;

internal sealed class StoreWrapper2 : ObservableModel, INamespaceResolver
{
    private readonly Node4 inner;

    private WeakReference reference;

    public override Type GetServiceType()
    {
        return typeof(INamespaceResolver);
    }

    public StoreWrapper2(Node4 inner)
    {
        this.inner = inner;
    }

    public string lookupNamespaceURI(string prefix)
    {
        return inner.lookupNamespaceURI(prefix);
    }
}
