/*
 * Groups child property sets into a node whose label, resources and tagged targets come from those
 * children, and which can be split into pieces. Open clones the node over a given child list. For
 * a piece that is not first or not last, it clears the top or bottom edge through SetFlags and
 * Write. GetTaggedTargets and PairWithItems map tree nodes to child indices through ExpandNode,
 * and Label caches its first result in _label.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class NodeTraversal : ElementNode5, IContentWriter, IPropertySet, IDisposable
{
    /// <summary>
    /// Cache for Label(); it stays null until the first call.
    /// </summary>
    private Tuple<string, string> _label;

    public override NodeKind8 Font()
    {
        return NodeKind8.Group;
    }

    public IContentWriter Open(ChildList children)
    {
        return Open(children, true, true);
    }

    public IContentWriter Open(ChildList children, bool isFirst)
    {
        return Open(children, isFirst, true);
    }

    /// <summary>
    /// With isFirst false, the root is dropped and the top edge cleared; with isLast false, the
    /// bottom edge is cleared. A middle piece loses both edges, and a whole piece (both true) keeps
    /// its style. The shorter overloads default both flags to true.
    /// </summary>
    public IContentWriter Open(ChildList children, bool isFirst, bool isLast)
    {
        IContentWriter writer = CloneWithChildList(children) as IContentWriter;
        if (!isFirst)
        {
            writer.Root(null);
        }
        writer.SetFlags(!isFirst, !isLast);
        return writer;
    }

    /// <summary>
    /// The style is replaced by its clone before any edge is cleared, so the cursor edits in Write
    /// land on the clone. With neither flag set, nothing is cloned or changed.
    /// </summary>
    public virtual void SetFlags(bool clearTop, bool clearBottom)
    {
        if (clearTop | clearBottom)
        {
            Style(Style().Clone());
        }
        if (clearTop)
        {
            Write(Direction3.Top);
        }
        if (clearBottom)
        {
            Write(Direction3.Bottom);
        }
    }

    public IEnumerable<Tuple<TreeNode7, IPropertySet>> GetTaggedTargets(TreeNode7 node)
    {
        IEnumerable<TreeNode7> nodes;
        // With no tree node or no children, each child index from SequenceHelpers.Range over the
        // child count gets a fresh TreeNode7. Otherwise each given child is expanded by ExpandNode
        // against that count.
        if (node == null || !node.GetChildren().Any())
        {
            nodes = SequenceHelpers.Range(Extent().Count).Select(index => new TreeNode7(index));
        }
        else
        {
            int count = Extent().Count;
            nodes = node.GetChildren().SelectMany(child => ExpandNode(child, count));
        }
        return nodes.Select(child => PairWithChild(child));
    }

    /// <summary>
    /// Uses the same index mapping as GetTaggedTargets, but pairs each node with items[level]. A
    /// level outside the list makes the List indexer throw.
    /// </summary>
    public static IEnumerable<Tuple<TreeNode7, T>> PairWithItems<T>(TreeNode7 node, List<T> items)
    {
        IEnumerable<TreeNode7> nodes;
        if (node == null || !node.GetChildren().Any())
        {
            nodes = SequenceHelpers.Range(items.Count).Select(index => new TreeNode7(index));
        }
        else
        {
            nodes = node.GetChildren().SelectMany(child => ExpandNode(child, items.Count));
        }
        return nodes.Select(child => Tuple.Create(child, items[child.GetLevel()]));
    }

    /// <summary>
    /// Takes Item1 from the first child and Item2 from the last child, falling back to the base
    /// label's part where a child returns null or there are no children. The result is cached, so
    /// later changes to the children are not reflected.
    /// </summary>
    public override Tuple<string, string> Label()
    {
        if (_label == null)
        {
            Tuple<string, string> baseLabel = base.Label();
            string first = baseLabel.Item1;
            string second = baseLabel.Item2;
            if (Extent().Count > 0)
            {
                IPropertySet firstChild = Extent()[0];
                IPropertySet lastChild = Extent()[Extent().Count - 1];
                first = firstChild.Label().Item1 ?? first;
                second = lastChild.Label().Item2 ?? second;
            }
            _label = new Tuple<string, string>(first, second);
        }
        return _label;
    }

    /// <summary>
    /// Only a focused node has resources. It returns the first child that is a FlowContainer2 and
    /// throws ArgumentException when no child is one; an unfocused node returns null.
    /// </summary>
    public FlowContainer2 GetResources()
    {
        if (IsFocused())
        {
            foreach (IPropertySet child in Extent())
            {
                if (child is FlowContainer2 container)
                {
                    return container;
                }
            }
            throw new ArgumentException(StringDecoder2.GetString(1580289456));
        }
        return null;
    }

    /// <summary>
    /// Each case clears one edge in four places: three tint values, two render-key parts, that side
    /// of the stroke and text brush quads, and one brush offset plus two styles in the cursor's
    /// font set. Each record is rebuilt from the current one, edited, then set back. Any other
    /// direction changes nothing.
    /// </summary>
    public void Write(Direction3 direction)
    {
        ValueRecord3 tint;
        RenderKey key;
        NodeOptions options;
        Cursor3 cursor;
        Cursor3 current;
        RectangleQuad quad;
        ShapeStyle2 shape;
        ColorOffsetStyle brush;
        switch (direction)
        {
            // Top clears tint 03/07/11, key parts first and second, the hover brush offset, and
            // the fill and stroke styles. Across the cases, key parts pair with styles as first
            // with fill, second with stroke, third with focus and fourth with hover, and each pair
            // is cleared by exactly two edges.
            case Direction3.Top:
                tint = new ValueRecord3(Tint());
                tint.Value03 = default(CssValue);
                tint.Value07 = default(CssValue);
                tint.Value11 = default(CssValue);
                Tint(tint);
                key = new RenderKey(Layer());
                key.firstPart = EndpointPair.Empty;
                key.secondPart = EndpointPair.Empty;
                Layer(key);
                options = Style();
                cursor = new Cursor3(Style().GetCursor());
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetStrokeBrush());
                quad.SetTop(default(CssValue));
                cursor.SetStrokeBrush(quad);
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetTextBrush());
                quad.SetTop(default(CssValue));
                cursor.SetTextBrush(quad);
                current = Style().GetCursor();
                shape = new ShapeStyle2(current.GetFontSet());
                current = Style().GetCursor();
                brush = new ColorOffsetStyle(current.GetFontSet().GetHoverBrush());
                brush.SetOffset(default(CssValue));
                shape.SetHoverBrush(brush);
                shape.SetFillStyle(EndpointPair.Empty);
                shape.SetStrokeStyle(EndpointPair.Empty);
                cursor.SetFontSet(shape);
                options.SetCursor(cursor);
                return;
            // Right clears tint 02/06/10, key parts second and third, the stroke brush offset, and
            // the stroke and focus styles.
            case Direction3.Right:
                tint = new ValueRecord3(Tint());
                tint.Value02 = default(CssValue);
                tint.Value06 = default(CssValue);
                tint.Value10 = default(CssValue);
                Tint(tint);
                key = new RenderKey(Layer());
                key.secondPart = EndpointPair.Empty;
                key.thirdPart = EndpointPair.Empty;
                Layer(key);
                options = Style();
                cursor = new Cursor3(Style().GetCursor());
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetStrokeBrush());
                quad.SetRight(default(CssValue));
                cursor.SetStrokeBrush(quad);
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetTextBrush());
                quad.SetRight(default(CssValue));
                cursor.SetTextBrush(quad);
                current = Style().GetCursor();
                shape = new ShapeStyle2(current.GetFontSet());
                current = Style().GetCursor();
                brush = new ColorOffsetStyle(current.GetFontSet().GetStrokeBrush());
                brush.SetOffset(default(CssValue));
                shape.SetStrokeBrush(brush);
                shape.SetStrokeStyle(EndpointPair.Empty);
                shape.SetFocusStyle(EndpointPair.Empty);
                cursor.SetFontSet(shape);
                options.SetCursor(cursor);
                return;
            // Bottom clears tint 04/08/12, key parts third and fourth, the focus brush offset, and
            // the hover and focus styles.
            case Direction3.Bottom:
                tint = new ValueRecord3(Tint());
                tint.Value04 = default(CssValue);
                tint.Value08 = default(CssValue);
                tint.Value12 = default(CssValue);
                Tint(tint);
                key = new RenderKey(Layer());
                key.fourthPart = EndpointPair.Empty;
                key.thirdPart = EndpointPair.Empty;
                Layer(key);
                options = Style();
                cursor = new Cursor3(Style().GetCursor());
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetStrokeBrush());
                quad.SetBottom(default(CssValue));
                cursor.SetStrokeBrush(quad);
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetTextBrush());
                quad.SetBottom(default(CssValue));
                cursor.SetTextBrush(quad);
                current = Style().GetCursor();
                shape = new ShapeStyle2(current.GetFontSet());
                current = Style().GetCursor();
                brush = new ColorOffsetStyle(current.GetFontSet().GetFocusBrush());
                brush.SetOffset(default(CssValue));
                shape.SetFocusBrush(brush);
                shape.SetHoverStyle(EndpointPair.Empty);
                shape.SetFocusStyle(EndpointPair.Empty);
                cursor.SetFontSet(shape);
                options.SetCursor(cursor);
                return;
            // Left clears tint 01/05/09, key parts first and fourth, the fill brush offset, and
            // the fill and hover styles. Across the cases, the three tint indices step by 4 from a
            // per-edge start.
            case Direction3.Left:
                tint = new ValueRecord3(Tint());
                tint.Value01 = default(CssValue);
                tint.Value05 = default(CssValue);
                tint.Value09 = default(CssValue);
                Tint(tint);
                key = new RenderKey(Layer());
                key.firstPart = EndpointPair.Empty;
                key.fourthPart = EndpointPair.Empty;
                Layer(key);
                options = Style();
                cursor = new Cursor3(Style().GetCursor());
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetStrokeBrush());
                quad.SetLeft(default(CssValue));
                cursor.SetStrokeBrush(quad);
                current = Style().GetCursor();
                quad = new RectangleQuad(current.GetTextBrush());
                quad.SetLeft(default(CssValue));
                cursor.SetTextBrush(quad);
                current = Style().GetCursor();
                shape = new ShapeStyle2(current.GetFontSet());
                current = Style().GetCursor();
                brush = new ColorOffsetStyle(current.GetFontSet().GetFillBrush());
                brush.SetOffset(default(CssValue));
                shape.SetFillBrush(brush);
                shape.SetFillStyle(EndpointPair.Empty);
                shape.SetHoverStyle(EndpointPair.Empty);
                cursor.SetFontSet(shape);
                options.SetCursor(cursor);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// A non-final node stands for itself and every later index. Range(level, count - level) is
    /// walked, returning the node itself at its own level and fresh nodes elsewhere; with level 2
    /// and count 5, this calls Range(2, 3). A final node yields only itself.
    /// </summary>
    private static IEnumerable<TreeNode7> ExpandNode(TreeNode7 node, int count)
    {
        if (!node.GetIsFinal())
        {
            return SequenceHelpers.Range(node.GetLevel(), count - node.GetLevel())
                .Select(index => index == node.GetLevel() ? node : new TreeNode7(index));
        }
        return new TreeNode7[] { node };
    }

    /// <summary>
    /// Looks up the child at the node's level, so the level must be a valid index into Extent().
    /// </summary>
    private Tuple<TreeNode7, IPropertySet> PairWithChild(TreeNode7 node)
    {
        return Tuple.Create<TreeNode7, IPropertySet>(node, Extent()[node.GetLevel()]);
    }
}
