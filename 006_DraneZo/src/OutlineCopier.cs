/*
 * Copies outline items from a source outline collection into new items bound to the target
 * document's outlines. CopyOutlines walks the top-level sibling chain via Next; CopyOutline builds
 * each copy with the Bold, Color, Italic and Open flags and the U, D, Threads and Ids entries
 * passed through the GraphCloner; CopyChildren then copies each item's descendants depth-first
 * with an explicit stack. Top-level copies are added to the target only while the adding flag is
 * set, but they are always returned, and copied children are always attached to their copied
 * parent.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed class OutlineCopier
{
    /// <summary>
    /// Converter
    /// </summary>
    private readonly GraphCloner cloner;

    /// <summary>
    /// Parent collection
    /// </summary>
    private readonly OutlineCollection targetOutlines;

    /// <summary>
    /// True if we are allowed to modify the destination collection
    /// </summary>
    private bool addingToTarget;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="converter"></param>
    /// <param name="aDoc"></param>
    internal OutlineCopier(GraphCloner converter, Document aDoc)
    {
        cloner = converter;
        targetOutlines = aDoc.Outlines;
        // Off by default, so CopyOutlines only returns copies until a caller enables adding.
        SetAddingToTarget(false);
    }

    /// <summary>
    /// True if we are allowed to modify the destination collection
    /// </summary>
    internal bool IsAddingToTarget()
    {
        return addingToTarget;
    }

    /// <summary>
    /// Set the flag that allow us to modify the destination collection
    /// </summary>
    /// <param name="value"></param>
    internal void SetAddingToTarget(bool value)
    {
        addingToTarget = value;
    }

    /// <summary>
    /// Convert item collection. We have to go through the list level by level.
    /// </summary>
    /// <param name="itemCollection"></param>
    internal List<OutlineItemCollection> CopyOutlines(OutlineCollection itemCollection)
    {
        if (itemCollection == null)
            throw new ArgumentNullException(nameof(itemCollection));

        var result = new List<OutlineItemCollection>();

        for (var outline = itemCollection.First; outline != null; outline = outline.Next)
        {
            // First copy the basic information about current outline item
            var destinationOutline = CopyOutline(outline);
            if (destinationOutline == null)
                continue;

            // Only top-level copies depend on this flag; CopyChildren adds children regardless.
            if (IsAddingToTarget())
                targetOutlines.Add(destinationOutline);

            result.Add(destinationOutline);
            // Runs after the copy exists, since the children are added under destinationOutline.
            CopyChildren(outline, destinationOutline);
        }

        return result;
    }

    /// <summary>
    /// Convert one outline
    /// </summary>
    /// <param name="originalOutline"></param>
    /// <returns></returns>
    private OutlineItemCollection CopyOutline(OutlineItemCollection originalOutline)
    {
        // With no parent the page check below never fires, and its flag is discarded.
        return CopyOutline(originalOutline, null, out bool pageIsfromThisOutline);
    }

    /// <summary>
    /// Convert one outline item.
    /// </summary>
    /// <param name="sourceOutline"></param>
    /// <param name="parent"></param>
    /// <param name="pageIsfromThisOutline"></param>
    /// <returns></returns>
    private OutlineItemCollection CopyOutline(OutlineItemCollection sourceOutline, OutlineItemCollection parent,
        out bool pageIsfromThisOutline)
    {
        OutlineItemCollection outline = null;
        pageIsfromThisOutline = true;

        if (sourceOutline == null)
            return null;

        // outline is the source item's own parent, or stays null if that parent is not an outline
        // item, in which case the flag stays true.
        if (sourceOutline.Parent is OutlineItemCollection parentOutline)
        {
            outline = parentOutline;
        }

        if (parent != null)
        {
            // An item reached through a parent's chain whose own Parent has a different id does
            // not belong there; the false flag stops CopyChildren from descending into it.
            if (outline != null && parent.hjvh.__n36ed031f86baed71a7a0b0b7() != outline.hjvh.__n36ed031f86baed71a7a0b0b7())
            {
                pageIsfromThisOutline = false;
            }
        }

        // The copy is built against the target collection, not the source's.
        var destination = new OutlineItemCollection(targetOutlines)
        {
            // Copy status information
            Bold = sourceOutline.Bold,
            Color = sourceOutline.Color,
            Italic = sourceOutline.Italic,
            Open = sourceOutline.Open
        };
        // Copy outline targets
        if (sourceOutline.hjvj().__n85f42c72184f5789bbd55058("U"))
        {
            var mPdfoTarget = cloner.Copy(sourceOutline.hjvj()["U"]);
            destination.hjvj().__n885732ca1f6f240a23f73279("U", mPdfoTarget);
        }

        if (sourceOutline.hjvj().__n85f42c72184f5789bbd55058("D"))
        {
            var mPdfoTarget = cloner.Copy(sourceOutline.hjvj()["D"]);
            destination.hjvj().__n885732ca1f6f240a23f73279("D", mPdfoTarget);
        }

        if (sourceOutline.hjvj().__n85f42c72184f5789bbd55058("Threads"))
        {
            var mPdfoTarget = cloner.Copy(sourceOutline.hjvj()["Threads"]);
            destination.hjvj().__n885732ca1f6f240a23f73279("Threads", mPdfoTarget);
        }

        if (sourceOutline.hjvj().__n85f42c72184f5789bbd55058("Ids"))
        {
            var mPdfoTarget = cloner.Copy(sourceOutline.hjvj()["Ids"]);
            destination.hjvj().__n885732ca1f6f240a23f73279("Ids", mPdfoTarget);
        }


        return destination;
    }

    /// <summary>
    /// Convert outline collection of an outline item
    /// using a stack instead of recursion.
    /// </summary>
    /// <param name="sourceOutline"></param>
    /// <param name="destinstionOutline"></param>
    private void CopyChildren(OutlineItemCollection sourceOutline, OutlineItemCollection destinstionOutline)
    {
        var stack = new Stack<TraversalFrame>();

        // The root's id seeds Ancestors, so a descendant that points back to the root is copied
        // but not descended into.
        stack.Push(
            new TraversalFrame
            {
                SourceParent = sourceOutline,
                DestinationParent = destinstionOutline,
                Current = sourceOutline.First,
                Ancestors = new HashSet<int>
                {
                    sourceOutline.hjvh.__n36ed031f86baed71a7a0b0b7()
                },
                Visited = new HashSet<int>()
            }
        );

        do
        {
            var info = stack.Peek();
            if (info.Current == null)
            {
                stack.Pop();
                continue;
            }

            var originalChild = info.Current;
            // Advancing before the child is handled lets this frame resume at the next sibling
            // once any frame pushed for the child is popped.
            info.Current = info.Current.Next;

            var originalChildId = originalChild.hjvh.__n36ed031f86baed71a7a0b0b7();
            // A repeated id among one parent's siblings means the Next chain loops, e.g. A, B, A:
            // A and B are copied, then the second A ends this level.
            if (false == info.Visited.Add(originalChildId))
            {
                info.Current = null;
                continue;
            }

            // An item whose id is already an ancestor is still copied but its children are
            // skipped, which breaks parent-child cycles.
            var continueEnumeration = !info.Ancestors.Contains(originalChildId);

            var destinationChild = CopyOutline(originalChild, info.SourceParent, out var continueEnumerationPage);
            continueEnumeration &= continueEnumerationPage;
            if (destinationChild != null)
            {
                info.DestinationParent.Add(destinationChild);
                if (continueEnumeration && originalChild.First != null)
                {
                    // Assign destination document sub outlineItems
                    var children = new HashSet<int>(info.Ancestors)
                        { originalChildId }
                    ;
                    // A fresh ancestor set plus this child keeps sibling frames from seeing each
                    // other's ids; the pushed frame runs next, keeping depth-first order.
                    stack.Push(new TraversalFrame
                    {
                        SourceParent = originalChild,
                        DestinationParent = destinationChild,
                        Current = originalChild.First,
                        Ancestors = children,
                        Visited = new HashSet<int>()
                    });
                }
            }
        } while (stack.Count > 0);
    }

    /// <summary>
    /// One level of the walk: the source parent, its copy, the next sibling to visit, the ids above
    /// it and the ids already seen at this level.
    /// </summary>
    private sealed class TraversalFrame
    {
        public OutlineItemCollection SourceParent;
        public OutlineItemCollection DestinationParent;
        public OutlineItemCollection Current;

        public HashSet<int> Ancestors;

        public HashSet<int> Visited;
    }
}
