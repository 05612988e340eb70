/*
 * Looks up the filter or mask that the hit-target element's style refers to, and wraps it in a
 * renderer. Each lookup reads a CSS property and requires it to be a URI. It then drops the first
 * character and looks up the rest as an element id in the canvas's owner document. A non-URI
 * value, a missing element or an element of the wrong type yields null. Dispose does nothing.
 */
using System;

internal sealed class TypeReferenceResolver : ChannelBase, IDisposable
{
    private Canvas canvas;
    private IResourceSession session;
    public TypeReferenceResolver(IResourceSession session, Canvas canvas)
    {
        this.canvas = canvas;
        this.session = session;
    }
    public void Dispose()
    {
    }
    private FilterRenderer GetFilterRenderer()
    {
        SvgFilterElement filter = null;
        // The cast assumes the property value is a CssPrimitiveValue.
        CssPrimitiveValue value = (CssPrimitiveValue)this.canvas.FindHitTarget().GetPropertyValue(StringDecoder2.GetString(1580726249));
        if (value.PrimitiveType == CssPrimitiveType.Uri)
        {
            string reference = value.GetStringValue();
            // Substring(1) drops the leading character, so a reference such as #f1 looks up id f1.
            filter = this.canvas.GetOwnerDocument().GetElementById(reference.Substring(1)) as SvgFilterElement;

            if (filter != null)
            {
                return new FilterRenderer(filter);
            }
        }
        return null;
    }
    private MaskRenderer GetMaskRenderer()
    {
        SvgMaskElement mask = null;
        CssPrimitiveValue value = (CssPrimitiveValue)this.canvas.FindHitTarget().GetPropertyValue(StringDecoder2.GetString(1580669385));
        if (value.PrimitiveType == CssPrimitiveType.Uri)
        {
            string reference = value.GetStringValue();
            // As with filters, an element of another type makes the as cast give null.
            mask = this.canvas.GetOwnerDocument().GetElementById(reference.Substring(1)) as SvgMaskElement;

            if (mask != null)
            {
                return new MaskRenderer(mask);
            }
        }
        return null;
    }
}
