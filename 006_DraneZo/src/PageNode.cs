/*
 * Lays out a page-level box that can move its content down by half of the unused height, and
 * builds the presentation objects that wrap its children. GetLeadingOffset computes
 * availableHeight and availableWidth, which ResolveDescriptor and Merge then read. styleSpec and
 * brushes come from Initialize and are dereferenced without null checks in GetLeadingOffset and
 * Merge. ResolveDescriptor builds the Breakpoint stored in Descriptor, and Merge can read its
 * offset. SetValue(0) marks the box as first. LayoutChildren gathers the children, then either
 * lays them out through one shared cursor or only flushes a footnote separator scope.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PageNode : LayoutBox4
{
    private ChildGroup childGroup;
    private StyleSpec styleSpec;
    private ResourceBrushes brushes;
    private int availableHeight;
    private int availableWidth;
    private bool isFirst;
    private int verticalOffset;
    public override void Initialize()
    {
        base.Initialize();
        styleSpec = GetSpacing();
        brushes = GetFloatInfo();
    }

    protected override Breakpoint ResolveDescriptor(RenderOptions6 a)
    {
        // This is half of the space left after the previous size. For example, availableHeight 200
        // and GetPreviousSize 120 give (200 - 120) / 2 = 40. A negative result is stored but not
        // added to StartIndex.
        verticalOffset = (availableHeight - GetPreviousSize()) / 2;
        if (!isFirst)
        {
            if (verticalOffset > 0)
            {
                StartIndex += verticalOffset;
            }
        }
        // num starts as the base height, and an empty box adds its style extents and the normal
        // and hover brush slots. num then serves both as the height and as the distance StartIndex
        // - num in the descriptor.
        int num = base.GetHeight();
        if (GetHasNoContent())
        {
            if (styleSpec != null)
            {
                num += styleSpec.TotalKindsZeroOne(false, this);
            }

            if (brushes != null)
            {
                num += ((ITimingValues)brushes.normalBrush).GetSlot() + ((ITimingValues)brushes.hoverBrush).GetSlot();
            }
        }
        else if (isFirst)
        {
            // A first box with content advances StartIndex by the whole available height instead
            // of the centering shift.
            StartIndex += availableHeight;
        }

        // With font size 84 and content, StartIndex is replaced outright by num, which discards
        // both adjustments above.
        if (GetFontSize() == 84 && !GetHasNoContent())
        {
            StartIndex = num;
        }

        Descriptor = new Breakpoint(StartIndex, StartIndex - num, num, num, GetLineHeight(), GetFontSize(), GetPaddingLength(), GetBorderWidth(), a.GetBreakpoint(), 0, 0);
        return Descriptor;
    }

    /// <summary>
    /// Index 0 marks the first box; isFirst is never set back to false, so a later non-zero value
    /// leaves it set.
    /// </summary>
    internal override void SetValue(int arg0)
    {
        base.SetValue(arg0);
        if (arg0 == 0)
        {
            isFirst = true;
        }
    }

    protected override int GetLeadingOffset(RenderOptions6 a)
    {
        // The inner height subtracts the style extents and is clamped to 0, so ResolveDescriptor
        // and Merge never see a negative value. The width is clamped the same way and returned.
        availableHeight = GetHeight() - styleSpec.TotalKindsZeroOne(false, this);
        if (availableHeight < 0)
        {
            availableHeight = 0;
        }

        availableWidth = GetWidth();
        if (availableWidth < 0)
        {
            availableWidth = 0;
        }

        return availableWidth;
    }

    public override void LayoutChildren(ICursor2<NodeBase6> arg0, RenderOptions6 arg1)
    {
        // node holds the item to collect. A NestedNode is replaced by its GetNext result, and a
        // null result or a FallbackNode is skipped.
        NodeBase6 node = null;
        List<NodeBase6> list = new List<NodeBase6>();
        ILayoutNode2 lastParent = null;
        NodeBase6 lastNode = null;
        BoundScope scope = null;
        while (arg0.MoveNext())
        {
            NodeBase6 current = arg0.Next();
            node = current;
            if (current is NestedNode)
            {
                node = current.GetNext();
            }

            // Only one BoundScope is allowed per call. It is kept aside rather than collected, and
            // a second one throws.
            if (current is BoundScope)
            {
                if (scope != null)
                {
                    throw new System.Exception("Internal Error! Footnote separator can't be set twice!");
                }

                scope = (BoundScope)current;
                continue;
            }

            if (node != null && !(node is SegmentMerger2.FallbackNode))
            {
                list.Add(node);
                // After the loop, lastParent and lastNode describe the last collected node;
                // lastParent later decides which child gets flag 128.
                lastParent = node.GetParent();
                lastNode = node;
            }
        }

        SyncState();
        // The third argument is true when nothing was collected or when the last collected node is
        // at the current position.
        ApplyFlags(true, true, lastNode == null || IsCurrentPosition(lastNode));
        ILayoutNode2 lastChild = null;
        // When a separator scope was found, the collected list is not laid out; only the scope's
        // binding is flushed, and that cast throws InvalidCastException if the binding is not a
        // PageLayoutBase3.
        if (scope == null)
        {
            // Every child receives the same cursor over the collected list, and the loop ends when
            // the cursor yields null.
            DeferredValue<NodeBase6> cursor = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(list));
            ILayoutNode2 child;
            while ((child = cursor.GetValue()) != null)
            {
                // Flag 128 is set only for the child that is the parent of the last collected
                // node, and only while underlining is on. After each child, the end filter becomes
                // the next start filter and flag 256 is set.
                arg1.SetFlag(128, arg1.IsUnderlined() && child == lastParent);
                child.LayoutChildren(cursor, arg1);
                arg1.SetStartFilter(arg1.GetEndFilter());
                arg1.SetFlag(256, true);
                lastChild = child;
            }

            // When a presentation exists, it is reparented under the auxiliary presentation and
            // childGroup is applied to the parent.
            if (GetPresentation() != null)
            {
                GetPresentation().SetParent(GetAuxPresentation());
                GetParent().Apply(childGroup);
            }
        }
        else
        {
            ((PageLayoutBase3)scope.GetBinding()).Flush();
        }

        ApplyFlags(false, true, lastNode == null || IsCurrentPosition(lastNode));
        // Flag 128 stays on afterwards only when underlining is on and no child was laid out.
        bool flag = arg1.IsUnderlined() && lastChild == null;
        arg1.SetFlag(128, flag);
    }

    public override LayoutBox7 Merge(LayoutBox7 a)
    {
        // The presentation tree is built only on the first call; later calls return the existing
        // auxiliary presentation unchanged.
        if (GetAuxPresentation() == null)
        {
            SetPresentation(new LayoutBlock3(a));
            childGroup = new ChildGroup();
            childGroup.OnAttached(GetPresentation());
            childGroup.SetLevel(0);
            CacheWriter.WritePrimary(childGroup, Owner.GetPrimary());
            CacheWriter.WriteSecondary(childGroup, Owner.GetSecondary());
            // A floating box sizes from its own width, any other box from availableWidth. Both add
            // the horizontal style extents and the pressed and disabled brush slots.
            if (GetIsFloating())
            {
                childGroup.SetWidth(GetWidth() + styleSpec.TotalKindsTwoThree(false, this) + ((ITimingValues)brushes.pressedBrush).GetSlot() + ((ITimingValues)brushes.disabledBrush).GetSlot());
            }
            else
            {
                childGroup.SetWidth(availableWidth + styleSpec.TotalKindsTwoThree(false, this) + ((ITimingValues)brushes.pressedBrush).GetSlot() + ((ITimingValues)brushes.disabledBrush).GetSlot());
            }

            CacheWriter.WriteKind(childGroup, 212);
            if (GetIsFloating())
            {
                CacheWriter.WriteInnerWidth(childGroup, GetWidth() + styleSpec.SizedKindTwo(false, this) + styleSpec.SizedKindThree(false, this));
                GetPresentation().SetWidth(GetWidth());
            }
            else
            {
                CacheWriter.WriteInnerWidth(childGroup, availableWidth + styleSpec.SizedKindTwo(false, this) + styleSpec.SizedKindThree(false, this));
                GetPresentation().SetWidth(availableWidth);
            }

            // An empty box uses its full height, and a box with content uses the clamped
            // availableHeight.
            if (GetHasNoContent())
            {
                CacheWriter.WriteInnerHeight(childGroup, GetHeight() + styleSpec.SizedKindOne(false, this) + styleSpec.SizedKindZero(false, this));
                GetPresentation().SetHeight(GetHeight());
            }
            else
            {
                CacheWriter.WriteInnerHeight(childGroup, availableHeight + styleSpec.SizedKindOne(false, this) + styleSpec.SizedKindZero(false, this));
                GetPresentation().SetHeight(availableHeight);
            }

            int num = 0;
            // The descriptor offset is added to the Slot29 value only when a line height is
            // present and its count is not 14.
            if (GetLineHeight() != null && GetLineHeight().GetCount() != 14)
            {
                num = Descriptor.GetOffset();
            }

            childGroup.SetProperty(TypeRegistry5.Slot23, styleSpec.CountKindTwo(false) + ((ITimingValues)brushes.pressedBrush).GetSlot(this));
            childGroup.SetProperty(TypeRegistry5.Slot29, styleSpec.CountKindZero(false) + ((ITimingValues)brushes.normalBrush).GetSlot(this) + num);
            GetPresentation().SetProperty(TypeRegistry5.Slot32, true);
            CacheWriter.WritePrimary(GetPresentation(), Owner.GetPrimary());
            CacheWriter.WriteSecondary(GetPresentation(), Owner.GetSecondary());
            CacheWriter.WriteBorders(GetPresentation(), styleSpec, false, false, false, false, this);
            CacheWriter.WriteMargins(GetPresentation(), styleSpec, this);
            GetPresentation().SetIsVisible(IsCenteredKind());
            GetPresentation().SetBounds(new RectangleF(0f, 0f, GetWidth(), GetHeight()));
            // The centering shift is applied as a level only for a non-first box with content
            // whose previous size is below availableHeight. The shift is therefore never negative,
            // and a difference of 1 gives 0.
            if (!isFirst && !GetHasNoContent() && GetPreviousSize() < availableHeight)
            {
                GetPresentation().SetLevel(verticalOffset);
            }

            SetAuxPresentation(new ElementWrapper3());
            GetAuxPresentation().SetLevel(styleSpec.SizedKindZero(false, this));
            GetAuxPresentation().SetProperty(TypeRegistry5.Slot31, true);
            CacheWriter.WritePrimary(GetAuxPresentation(), Owner.GetPrimary());
            CacheWriter.WriteSecondary(GetAuxPresentation(), Owner.GetSecondary());
            // The auxiliary wrapper is merged into the parent and given the command list, and
            // childGroup becomes the payload.
            GetParent().Merge(GetAuxPresentation());
            SetCommandList(new ItemLayout());
            GetAuxPresentation().OnAttached(GetCommandList());
            SetPayload(childGroup);
        }

        return GetAuxPresentation();
    }
}
