/*
 * Builds annotation nodes for a layout container from the link that owns it: either nodes produced
 * by the link's style, or a fallback rectangle outline in the link's colour.
 */
#pragma warning disable
using System;
using System.Collections.Generic;

internal sealed class AnnotationProvider {
    protected TableBuilder2 tableBuilder;

    public AnnotationProvider(TableBuilder2 tableBuilder) {
        this.tableBuilder = tableBuilder;
    }

    public Node5[] GetAnnotations(LayoutContainer container) {
        System.Collections.Generic.List<Node5> nodes = new System.Collections.Generic.List<Node5>();
        LinkInfo2 link = container.GetOwner();
        // No owner link, or a link without a style, yields an empty array rather than null.
        if (link != null) {
            if (link.style != null) {
                nodes.AddRange(link.style.CreateNodes(container));
            }
        }

        return nodes.ToArray();
    }

    public Node5[] BuildFallbackAnnotations(LayoutContainer container) {
        LinkInfo2 link = container.GetOwner();
        System.Collections.Generic.List<Node5> nodes = new System.Collections.Generic.List<Node5>();
        if (link != null) {
            // Only a set, non-transparent colour produces the outline; the rectangle spans the
            // container's location and size and is wrapped in a new element node.
            if (link.second != ColorValue9.Transparent && link.second != (ColorValue9)null) {
                GraphicsPath2 path = GraphicsPath2.FromRectangle(new System.Drawing.RectangleF(container.GetLocation(), container.GetSize()));
                path.SetStrokePaint(new SolidFillBrush(link.second));
                ElementNode6 element = new ElementNode6(System.Array.Empty<Node5>());
                element.AddChild(path);
                nodes.Add(element);
            }
        }

        return nodes.ToArray();
    }
}
