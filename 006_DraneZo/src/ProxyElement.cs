/*
 * Proxy whose transform, opacity and line-width getters and setters all forward to the object from
 * GetInner, cast to IStyledElement. Null opacity and line width pass through unchanged, and an
 * inner object without that interface raises InvalidCastException.
 */
using System;


internal sealed class ProxyElement : ItemEntry, IStyledElement, IDocumentObject, System.IDisposable, IGraphicsState4
{
    #region Forwarded Members

    public ElementContainer2 GetTransform()
    {
        return ( (IStyledElement)GetInner() ).GetTransform();
    }

    public void SetTransform( ElementContainer2 value )
    {
        ( (IStyledElement)GetInner() ).SetTransform( value );
    }

    public float? GetOpacity()
    {
        return ( (IStyledElement)GetInner() ).GetOpacity();
    }

    public void SetOpacity( float? value )
    {
        ( (IStyledElement)GetInner() ).SetOpacity( value );
    }

    public float? GetLineWidth()
    {
        return ( (IStyledElement)GetInner() ).GetLineWidth();
    }

    public void SetLineWidth( float? value )
    {
        ( (IStyledElement)GetInner() ).SetLineWidth( value );
    }
    #endregion
}
