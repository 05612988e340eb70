/*
 * CollectSegments walks an IPropertySet tree recursively, pairing every segment with a ChainLink
 * path back to the root and an index. CommentWrapper nodes recurse into their extent;
 * style-settings nodes yield their tab stops; any other node yields one placeholder shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static partial class PathBuilder5
{
    private static IEnumerable<Tuple<TextSegment8, ChainLink, int>> CollectSegments(IPropertySet current, ChainLink parent)
    {
        // A new link is made for every node, so each emitted tuple carries its full ancestor path.
        ChildExpander l3BlockContext = new ChildExpander
        {
            Link = new ChainLink(current, parent)
        };
        if (current is CommentWrapper)
        {
            IEnumerable<Tuple<TextSegment8, ChainLink, int>> result = current.Extent().SelectMany(l3BlockContext.ExpandChild);
            // For CommentWrapper nodes parent must be non-null, because its owner's style is read
            // here; results are passed through ckbd only when the dyaa values differ.
            if (current.Style().dyaa() != parent.GetOwner().Style().dyaa())
            {
                return ckbd(result, current, l3BlockContext.Link);
            }
            return result;
        }
        if (current is IStyleSettings styleSettings)
        {
            // ToList builds this branch at once, while the SelectMany branch stays lazy and
            // recurses only when it is enumerated.
            return styleSettings.GetTabStops().Select(l3BlockContext.PairWithIndex).ToList();
        }
        ShapeFactory2 g = new ShapeFactory2();
        return ckbd(new Tuple<TextSegment8, ChainLink, int>[1]
        {
            Tuple.Create(g.CreateShape(0f, 0f, -1, 65, null), l3BlockContext.Link, 0)
        }, current, l3BlockContext.Link);
    }

    /// <summary>
    /// ChildExpander keeps the current link, so the method groups passed to SelectMany and Select
    /// share it.
    /// </summary>
    private sealed class ChildExpander
    {
        public ChainLink Link;

        internal IEnumerable<Tuple<TextSegment8, ChainLink, int>> ExpandChild(IPropertySet child)
        {
            return CollectSegments(child, Link);
        }

        internal Tuple<TextSegment8, ChainLink, int> PairWithIndex(TextSegment8 segment, int index)
        {
            return Tuple.Create(segment, Link, index);
        }
    }

    /// <summary>
    /// ChainLink forms a singly linked list from a node up through its ancestors; next is null at
    /// the root.
    /// </summary>
    private sealed class ChainLink
    {
        private IPropertySet owner;

        private ChainLink next;

        public ChainLink(IPropertySet owner, ChainLink next)
        {
            SetOwner(owner);
            SetNext(next);
        }

        public IPropertySet GetOwner()
        {
            return owner;
        }

        public void SetOwner(IPropertySet value)
        {
            owner = value;
        }

        public ChainLink GetNext()
        {
            return next;
        }

        public void SetNext(ChainLink value)
        {
            next = value;
        }
    }
}
