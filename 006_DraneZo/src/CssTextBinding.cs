/*
 * A style declaration tied to one element whose CSS text Refresh reloads from one of that
 * element's attributes. IsUpdating is true only while that assignment runs.
 */
using System;

internal sealed class CssTextBinding : CssStyleDeclaration
{
    public CssTextBinding(Element6 val) : base((StyleEngine)(object)((DocumentSession2)(object)val.OwnerDocument.Context).GetRenderState())
    {
        element = val;
    }

    public void Refresh()
    {
        IsUpdating = true;
        CSSText = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey103);
        IsUpdating = false;
    }

    protected override void DisposeResources(bool a)
    {
        base.DisposeResources(a);
        // The subscription is released only on the disposing path, and cleared so a second dispose
        // skips it.
        if (a && subscription != null)
        {
            subscription.Dispose();
            subscription = null;
        }
    }

    public bool IsUpdating;

    private IDisposable subscription;

    private Element6 element;
}
