/// <summary>
/// Creates wrappers for graphic elements.
/// </summary>
internal sealed class WrapperHelper
{
    /// <summary>
    /// Wraps the specified circle.
    /// </summary>
    /// <param name="document">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SvgCircleElement> WrapFirstNode(SvgCircleElement document, Canvas level)
    {
        // Each element type gets its own wrapper type, and the method names do not match the
        // element kinds they handle, so callers have to pick by the parameter type. Every wrapper
        // receives the same canvas.
        return new SegmentLayout2(document, level);
    }

    /// <summary>
    /// Wraps the specified ellipse.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SvgEllipseElement> WrapLinkNode(SvgEllipseElement element, Canvas level)
    {
        return new ItemCloner(element, level);
    }

    /// <summary>
    /// Wraps the specified line.
    /// </summary>
    /// <param name="f">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SVGLineElement> WrapShapeNode(SVGLineElement f, Canvas level)
    {
        return new SessionCopy(f, level);
    }

    /// <summary>
    /// Wraps the specified path.
    /// </summary>
    /// <param name="i">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SvgPathElement> WrapTextNode(SvgPathElement i, Canvas level)
    {
        return new ClonedElement(i, level);
    }

    /// <summary>
    /// Wraps the specified polygon.
    /// </summary>
    /// <param name="i">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SvgPolygonElement> WrapGlyphNode(SvgPolygonElement i, Canvas level)
    {
        // This wrapper type is used as it stands; nothing more can be said about it from here.
        return new ilq(i, level);
    }


    /// <summary>
    /// Wraps the specified polyline.
    /// </summary>
    /// <param name="i">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<PolylineElement> WrapPathNode(PolylineElement i, Canvas level)
    {
        // This wrapper type is likewise used as it stands.
        return new xqy(i, level);
    }

    /// <summary>
    /// Wraps the specified rectangle element.
    /// </summary>
    /// <param name="i">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SvgRectElement> WrapColorNode(SvgRectElement i, Canvas level)
    {
        return new ViewStateFactory(i, level);
    }

    /// <summary>
    /// Wraps the specified image.
    /// </summary>
    /// <param name="rectangle">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<ImageElement3> WrapImageNode(ImageElement3 rectangle, Canvas level)
    {
        return new SvgImageElement(rectangle, level);
    }

    /// <summary>
    /// Wraps the specified text element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<TextNode5> WrapGradientNode(TextNode5 element, Canvas level)
    {
        return new TextBoundsNode(element, level);
    }

    /// <summary>
    /// Wraps the specified foreign object.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="level">The level.</param>
    /// <returns>The wrapper.</returns>
    internal HandleWrapper2<SvgForeignObjectElement> WrapClipNode(SvgForeignObjectElement element, Canvas level)
    {
        return new GraphicsSurface(element, level);
    }
}
