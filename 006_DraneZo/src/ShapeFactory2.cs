/*
 * Turns layout nodes into TextSegment8 shapes through the shared ElementWrapperFactory instance,
 * keyed by a CellKey2 built from their size, offset, code, style, children and order. Turns
 * segments back into TextNode trees through a new NodeFactory2. Both tree conversions recurse over
 * the children, so the whole subtree is rebuilt from the leaves up, and a null child list stays
 * null instead of becoming empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ShapeFactory2 {
    public TextSegment8 CreateShape(float width, float height, int offset, int code, ITextMetrics style) {
        ElementWrapperFactory factory = ElementWrapperFactory.GetInstance();
        // The short form passes no children and reuses offset as the order value.
        TextSegment8 shape = factory.Get(new CellKey2(width, height, offset, code, style, null, offset));
        return shape;
    }
    public TextSegment8 CreateShape(float width, float height, int offset, int code, ITextMetrics style, List<TextSegment8> children, int order) {
        ElementWrapperFactory factory = ElementWrapperFactory.GetInstance();
        TextSegment8 shape = factory.Get(new CellKey2(width, height, offset, code, style, children, order));
        return shape;
    }
    public TextSegment8 CreateShape(ILayoutNode node) {
        ElementWrapperFactory factory = ElementWrapperFactory.GetInstance();
        float width = node.GetWidth();
        float height = node.GetHeight();
        int offset = node.GetOffset();
        int code = node.__nf88ebce98bcb57e1bec81f20();
        ITextMetrics style = node.GetStyle();
        List<TextSegment8> children;
        if (node.GetChildren() == null) {
            children = null;
        } else {
            // Each child goes through this same method, so the children are converted before the
            // parent's key is built.
            children = Enumerable.ToList<TextSegment8>(Enumerable.Select<ILayoutNode, TextSegment8>((IEnumerable<ILayoutNode>)node.GetChildren(), new Func<ILayoutNode, TextSegment8>(CreateShape)));
        }
        return factory.Get(new CellKey2(width, height, offset, code, style, children, node.GetOrder()));
    }
    public TextNode ConvertToNode(TextSegment8 segment) {
        NodeFactory2 factory = new NodeFactory2();
        float scaleX = segment.GetScaleX();
        float scaleY = segment.GetScaleY();
        int kind = segment.GetKind();
        int code = segment.GetCode();
        List<TextNode> children;
        if (segment.GetChildren() == null) {
            children = null;
        } else {
            // The reverse path uses the same recursion, and the segment's depth is passed on
            // unchanged.
            children = Enumerable.ToList<TextNode>(Enumerable.Select<TextSegment8, TextNode>((IEnumerable<TextSegment8>)segment.GetChildren(), new Func<TextSegment8, TextNode>(ConvertToNode)));
        }
        return factory.CreateNode(scaleX, scaleY, kind, code, children, segment.GetDepth());
    }
}
