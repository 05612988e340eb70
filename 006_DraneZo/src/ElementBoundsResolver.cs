/*
 * Computes the bounding rectangle an element occupies after layout. GetRegion casts the owner
 * document's context to CreationContext, opens a LayoutSession and enters the context's scope.
 * Inside that scope it either lays out the element on its own, or, for ElementKind69 elements,
 * lays out the nearest ElementKind65 container and looks up the element's record in the resulting
 * group. FindChild and CreateChild let layout code wrap elements in ElementLayoutNode and convert
 * lengths against a node.
 */
using System;
using System.Drawing;

internal sealed class ElementBoundsResolver : FactoryBase, ITreeResolver
{
    private readonly IGraphicsContext2 graphicsContext;

    private readonly IGraphicsFactory2 graphicsFactory;

    public ElementBoundsResolver(IGraphicsContext2 graphicsContext, IGraphicsFactory2 graphicsFactory)
    {
        this.graphicsContext = graphicsContext;
        this.graphicsFactory = graphicsFactory;
    }

    public RectangleF GetRegion(SvgGraphicsElement element)
    {
        // The owner document's context must be a CreationContext, or this cast throws
        // InvalidCastException.
        CreationContext creationContext = (CreationContext)(object)element.OwnerDocument.Context;
        LayoutSession session = LayoutSession.Create(null, element.OwnerDocument);
        try
        {
            using (creationContext.EnterScope())
            {
                LayoutBuilder builder = new LayoutBuilder(session);
                // These elements are measured inside their container's layout rather than on their
                // own. Any of the three lookups that finds nothing gives RectangleF.Empty.
                if (element is ElementKind69)
                {
                    ElementKind65 container = FindContainer(element);
                    if (container == null)
                    {
                        return RectangleF.Empty;
                    }
                    LayoutGroup group = (object)builder.Build(container, new ElementLayoutNode(this.graphicsContext, element)) as LayoutGroup;
                    if (group == null)
                    {
                        return RectangleF.Empty;
                    }
                    IRecord record = FindRecord(group, element);
                    if (record == null)
                    {
                        return RectangleF.Empty;
                    }
                    // An empty group box wins over the record's own box, so the result is Empty
                    // even when the record itself has a size.
                    return group.GetBoundingBox().IsEmpty ? RectangleF.Empty : record.GetBoundingBox();
                }
                return builder.Build(element, new ElementLayoutNode(this.graphicsContext, element)).GetBoundingBox();
            }
        }
        finally
        {
            // Runs on every exit path, including the early Empty returns and exceptions from the
            // build.
            if (session != null)
            {
                ((IDisposable)session).Dispose();
            }
        }
    }

    public ILayoutNode FindChild(Element6 element)
    {
        return new ElementLayoutNode(this.graphicsContext, element);
    }

    public CssCalcHelper CreateChild(AnimatedLength length, ILayoutNode node, string propertyName)
    {
        // The node must also implement IRenderContext3, otherwise the cast throws
        // InvalidCastException.
        return LengthConverter4.FromLength(length, (IRenderContext3)(object)node, propertyName);
    }

    /// <summary>
    /// The search starts at the element itself, so an ElementKind65 passed in is its own container.
    /// It returns null once ParentElement runs out.
    /// </summary>
    private static ElementKind65 FindContainer(Element6 element)
    {
        while (element != null)
        {
            ElementKind65 container = (object)element as ElementKind65;
            if (container != null)
            {
                return container;
            }
            element = element.ParentElement;
        }
        return null;
    }

    /// <summary>
    /// Searches depth-first and pre-order, comparing by reference. A record that is not itself a
    /// container becomes null through the as-cast and stops that branch at the null guard.
    /// </summary>
    private static IRecord FindRecord(IRecordContainer group, Element6 element)
    {
        if (group == null)
        {
            return null;
        }
        foreach (IRecord record in group)
        {
            if (object.ReferenceEquals(record.GetElement(), element))
            {
                return record;
            }
            IRecord found = FindRecord((object)record as IRecordContainer, element);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
