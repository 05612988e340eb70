/*
 * Routes render calls to a JobRenderer. CreateScope makes that renderer, and every Render overload
 * expects it back as its content argument. Each overload wraps each element or document in an
 * ElementSetEnumerator tied to the renderer and passes the set with a RenderState7. CreateContext
 * builds a BoundsTracker4, and only the overload that takes a context passes it on.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;

internal sealed class FrameRenderer : BuilderBase, IRenderer2
{
    public IDisposable CreateScope()
    {
        return new JobRenderer();
    }

    public SceneNodeBase CreateContext(Element6 element, PlotSurface surface)
    {
        // An element that is not a Document7 reaches the tracker as null.
        Document7 document = element as Document7;
        return new BoundsTracker4(document, surface);
    }

    public void Render(IDisposable content, IPrintSession session, CancellationToken token, params Element6[] elements)
    {
        // Content must come from CreateScope; any other IDisposable fails this cast.
        JobRenderer renderer = (JobRenderer)content;
        // Without an opacity argument the state uses true, with no context and no crop box.
        renderer.Render(session, new RenderState7(true, null, null), token, elements.Select(e => (EnumerableSourceBase)new ElementSetEnumerator((DisposableBase2)renderer, (Document7)e)).ToArray());
    }

    public void Render(IDisposable content, IPrintSession session, bool opacity, CancellationToken token, params Element6[] elements)
    {
        JobRenderer renderer = (JobRenderer)content;
        renderer.Render(session, new RenderState7(opacity, null, null), token, elements.Select(e => (EnumerableSourceBase)new ElementSetEnumerator((DisposableBase2)renderer, (Document7)e)).ToArray());
    }

    public void Render(IDisposable content, IPrintSession session, CancellationToken token, params DomDocument[] documents)
    {
        JobRenderer renderer = (JobRenderer)content;
        // Documents are cast to SvgDocument, so other DomDocument kinds fail here.
        renderer.Render(session, new RenderState7(true, null, null), token, documents.Select(d => (EnumerableSourceBase)new ElementSetEnumerator((DisposableBase2)renderer, (SvgDocument)d)).ToArray());
    }

    public void Render(IDisposable content, IPrintSession session, bool opacity, SceneNodeBase context, RectangleF? newCropBox, CancellationToken token, params Element6[] elements)
    {
        JobRenderer renderer = (JobRenderer)content;
        // A context not made by CreateContext becomes null through the as cast.
        renderer.Render(session, new RenderState7(opacity, context as BoundsTracker4, newCropBox), token, elements.Select(e => (EnumerableSourceBase)new ElementSetEnumerator((DisposableBase2)renderer, (Document7)e)).ToArray());
    }
}
