/*
 * Repaginates a list of ResizableBox pages. Layout keeps pages whose content fits, and when all
 * pages share one size it merges the overflowing pages into a single box, each page offset by the
 * heights measured before it. Visiting that box runs the overrides below: they mirror group
 * nesting on containerStack and queue each leaf as a PageItem wrapped in copies of its ancestor
 * groups. DistributeItems then builds one output page per pass, carrying items that start below
 * the cut to the next pass and clipping tall or split items at the cut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class PagedLayoutBuilder : ElementVisitor
{
    /// <summary>
    /// Output page being filled; set by the page-visit override, replaced on every DistributeItems
    /// pass, and its size is read after Accept.
    /// </summary>
    private ResizableBox currentPage;
    /// <summary>
    /// Keys here are left out of measurement in Layout and mark PageItems as first; only the keys
    /// are read.
    /// </summary>
    private Dictionary<Element4, bool> markedElements;
    /// <summary>
    /// Filled by AddPendingItem, then emptied and refilled with carried items by each
    /// DistributeItems pass.
    /// </summary>
    private List<PagedLayoutBuilder.PageItem> pendingItems;
    /// <summary>
    /// Page area from Layout's rect: Bottom is the cut line and Height the size of one page step.
    /// </summary>
    private RectangleF pageBounds;
    /// <summary>
    /// Shift of the latest DistributeItems pass, read by AddClippedGroup to end its clip at the
    /// cut.
    /// </summary>
    private float cutShift;
    /// <summary>
    /// Holds the output page at the bottom and one shell per open group above it.
    /// </summary>
    private Stack<Container3> containerStack;
    public PagedLayoutBuilder(Dictionary<Element4, bool> elements)
    {
        currentPage = null;
        markedElements = null;
        pendingItems = new List<PagedLayoutBuilder.PageItem>();
        pageBounds = RectangleF.Empty;
        containerStack = new Stack<Container3>();
        markedElements = elements;
    }

    /// <summary>
    /// pageBounds is set even when pages is empty, which returns the list unchanged. The result
    /// lists pages kept as they were, then the pages DistributeItems produces.
    /// </summary>
    public void Layout(List<ResizableBox> pages, RectangleF rect)
    {
        this.pageBounds = rect;
        if (pages.Count == 0)
            return;
        float offset = 0f;
        ResizableBox current = new ResizableBox(pages[0].GetWidth(), pages[0].GetHeight());
        List<ResizableBox> result = new List<ResizableBox>();
        for (int m = 0; m < pages.Count; m++)
        {
            ResizableBox page = pages[m];
            RectangleF bounds;
            // With marked elements, bounds come from a FilteredCopier copy without them, so marked
            // content cannot make a page count as overflowing.
            if (markedElements.Count > 0)
            {
                PagedLayoutBuilder.FilteredCopier copier = new PagedLayoutBuilder.FilteredCopier(markedElements);
                page.Accept(copier);
                bounds = MeasureBounds(copier.GetPageRoot());
            }
            else
                bounds = MeasureBounds(page);
            // A page is kept when its content ends within the page height, or starts above 0
            // (Bottom < Height means Y < 0) while being no taller than the page; e.g. Y -10,
            // Height 700 on an 800-high page passes. Once current's __n64eb089132e564ee1e3fe61e is
            // non-zero this branch is closed, and since HaveSamePageSize answers the same on every
            // pass, every later page is merged.
            if ((bounds.Bottom <= page.GetHeight() || bounds.Bottom < bounds.Height && bounds.Height <= page.GetHeight()) && current.__n64eb089132e564ee1e3fe61e() == 0)
                result.Add(page);
            else if (!this.HaveSamePageSize(pages))
                result.Add(page);
            else
            {
                // Each child gets its own GroupElement2 with a matrix whose last entry is the
                // running offset; with measured heights 900 and 850, the first merged page gets
                // offset 0 and the second 900.
                for (int n = 0; n < page.__n64eb089132e564ee1e3fe61e(); n++)
                {
                    GroupElement2 wrapper = new GroupElement2();
                    wrapper.__n0e5adb02bc38ca699b6bf8d1(page[n]);
                    current.__n0e5adb02bc38ca699b6bf8d1(wrapper);
                    wrapper.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0f, 0f, 1f, 0f, offset));
                }
                offset += bounds.Height;
            }
        }
        if (current.__n64eb089132e564ee1e3fe61e() > 0)
        {
            // Passing this to Accept runs the overrides below over the merged box; they set
            // currentPage, whose size then sizes every output page, and fill pendingItems.
            current.Accept(this);
            DistributeItems(result, new System.Drawing.SizeF(currentPage.GetWidth(), currentPage.GetHeight()));
        }
        // The caller's list is overwritten in place so it holds the result.
        pages.Clear();
        pages.AddRange(result);
    }
    /// <summary>
    /// Each page is compared with its neighbour by rounded width and height, which is enough
    /// because equality chains; null or fewer than two pages count as the same. Sizes 612x792,
    /// 612x792, 595x842 fail at the second pair.
    /// </summary>
    private bool HaveSamePageSize(List<ResizableBox> list)
    {
        
        if (list == null || list.Count < 2)
        {
            return true;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (i + 1 < list.Count)
            {
                if (list[i].GetRoundedWidth() == list[i + 1].GetRoundedWidth() &&
                    list[i].GetRoundedHeight() == list[i + 1].GetRoundedHeight())
                {
                    continue;
                }

                return false;
            }

            return true;
        }
        return true;
    }

    /// <summary>
    /// The second argument is chosen by bykt(): None takes bykr(), PageNum takes byku(), and any
    /// other value passes bykt() itself.
    /// </summary>
    internal static ActionReader ResizeForPage(ActionReader action, RectangleF bounds)
    {
        if (action.bykt() == SlideJumpType.None)
            return new ActionReader(bounds, action.bykr());
        if (action.bykt() != SlideJumpType.PageNum)
            return new ActionReader(bounds, action.bykt());
        return new ActionReader(bounds, action.byku());
    }
    /// <summary>
    /// Recursion goes only into GroupElement2 children, each getting its own CopyGroupShell shell;
    /// other children go to the copy as the objects found in group.
    /// </summary>
    private GroupElement2 DeepCopyGroup(GroupElement2 group)
    {
        GroupElement2 copy = CopyGroupShell(group);
        GroupElement2 target = copy;
        for (int i = 0; i < group.__n64eb089132e564ee1e3fe61e(); i++)
        {
            if (group[i] is GroupElement2)
            {
                target.__n0e5adb02bc38ca699b6bf8d1(DeepCopyGroup(group[i] as GroupElement2));
            }
            else
            {
                target.__n0e5adb02bc38ca699b6bf8d1(group[i]);
            }
        }
        return copy;
    }
    /// <summary>
    /// Unlike CopyGroupShell, this keeps the children without recursing, passes
    /// __n08fe3d29fc8da9203ea83161 even when null, and does not duplicate that value's matrix.
    /// DistributeItems uses it for the part of a tall or split item kept on the current page.
    /// </summary>
    private static GroupElement2 CopyGroup(GroupElement2 group)
    {
        GroupElement2 copy = new GroupElement2();
        if (group.__n62113db0f464700548065f01() != null)
            copy.__nc363e933b88a7a69dd0ba03f(group.__n62113db0f464700548065f01().ceyp());
        copy.__n397101da7ccf4d45eba3955f(group.__n08fe3d29fc8da9203ea83161());
        
        for (int m = 0; m < group.__n64eb089132e564ee1e3fe61e(); m++)
        {
            copy.__n0e5adb02bc38ca699b6bf8d1(group[m]);
        }
        return copy;
    }
    /// <summary>
    /// A fresh output page of the visited page's size becomes the bottom of containerStack.
    /// </summary>
    public override void __n5fa97937f87d2a327d06f514(ResizableBox page)
    {
        currentPage = new ResizableBox(page.GetWidth(), page.GetHeight());
        containerStack.Push(currentPage);
    }
    /// <summary>
    /// Each while pass emits one page, even when every item is carried over, and the loop ends only
    /// when a pass carries nothing. On later passes each copy gets ceyb(0, -pageBounds.Height)
    /// before it is measured.
    /// </summary>
    private void DistributeItems(List<ResizableBox> pages, System.Drawing.SizeF size)
    {
        bool isFirstPage = true;
        while (pendingItems.Count > 0)
        {
            currentPage = new ResizableBox(size.Width, size.Height);
            List<System.Drawing.RectangleF> bounds = new List<System.Drawing.RectangleF>();
            float shift = 0f;
            List<PagedLayoutBuilder.PageItem> copies = new List<PageItem>();
            foreach (var item in pendingItems)
            {
                
                GroupElement2 copy = this.DeepCopyGroup(item.Item());
                copies.Add(new PagedLayoutBuilder.PageItem(copy, item.IsFirst(), item.IsSplit(), item.IsContinued()));
                // A missing matrix is created so that ceyb has one to act on, both here and when
                // the item is carried.
                if (copy.__n62113db0f464700548065f01() == null)
                    copy.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2());
                if (!isFirstPage)
                    copy.__n62113db0f464700548065f01().ceyb(0f, -pageBounds.Height);
                RectangleF rect = MeasureBounds(copy);
                bounds.Add(rect);
                // First items never widen the shift.
                if (item.IsFirst())
                    continue;
                // A non-split item that crosses pageBounds.Bottom and fits one page raises shift
                // to its part above the bottom, moving the cut up to its top. Path items
                // (continued) do this only if they reach more than 2 past the bottom and that part
                // is under 30% of the page height. With pageBounds 0 to 800, text from 780 to 820
                // gives 20, a path from 600 to 900 gives 200 (100 > 2, 200/800 = 0.25), and a path
                // from 700 to 801 gives nothing.
                if (!item.IsSplit() && rect.Top <= this.pageBounds.Bottom && rect.Bottom > this.pageBounds.Bottom && rect.Height <= this.pageBounds.Height)
                {
                    float overflow = this.pageBounds.Bottom - rect.Top;
                    if (!item.IsContinued() || rect.Bottom - this.pageBounds.Bottom > 2f && overflow / this.pageBounds.Height < 0.3)
                    {
                        shift = Math.Max(shift, overflow);
                    }
                }
            }
            float limit = pageBounds.Bottom - shift - 1f;
            int index = 0;
            for (; index < bounds.Count; index++)
            {
                RectangleF box = bounds[index];
                var pending = pendingItems[index];
                if (pending.IsFirst() == false && pending.IsSplit() == false && box.Top <= limit && box.Bottom > limit && box.Height <= this.pageBounds.Height && limit - box.Top < 5f)
                {
                    shift = Math.Max(shift, limit - box.Top);
                }
            }
            index = 0;
            pendingItems.Clear();
            float cut = pageBounds.Bottom - shift;
            // Stored for AddClippedGroup, which is called inside this loop.
            cutShift = shift;
            foreach (var copied in copies)
            {
                
                RectangleF itemBounds = bounds[index++];
                // An item starting at or below the cut that fits one page goes whole to the next
                // pass, with ceyb(0, shift) applied to its matrix.
                if (itemBounds.Top >= cut && itemBounds.Height <= this.pageBounds.Height)
                {
                    pendingItems.Add(new PagedLayoutBuilder.PageItem(copied.Item(), copied.IsFirst(), copied.IsSplit(), copied.IsContinued()));
                    copied.Item().__n62113db0f464700548065f01().ceyb(0f, shift);
                }
                else if ((copied.IsFirst() == false && itemBounds.Height > this.pageBounds.Height) || copied.IsSplit() == true)
                {
                    GroupElement2 part;
                    part = CopyGroup(copied.Item());
                    if (itemBounds.Bottom > cut)
                    {
                        pendingItems.Add(new PagedLayoutBuilder.PageItem(copied.Item(), false, copied.IsSplit(), copied.IsContinued()));
                        copied.Item().__n62113db0f464700548065f01().ceyb(0f, shift);
                    }
                    AddClippedGroup(part);
                }
                else
                {
                    // Everything else is placed whole on this page, including first items that
                    // start above the cut or are taller than a page.
                    currentPage.__n0e5adb02bc38ca699b6bf8d1(copied.Item());
                }
                
            }
            pages.Add(currentPage);
            isFirstPage = false;
        }
    }
    /// <summary>
    /// The clip spans the page's full width and pageBounds' vertical range down to the current cut,
    /// so pageBounds' X and Width have no effect.
    /// </summary>
    private void AddClippedGroup(GroupElement2 group)
    {
        PathBuilder7 builder = new PathBuilder7();
        // A height of pageBounds.Height - cutShift ends the rect at the cut: with Y 0, Height 800
        // and cutShift 20 it covers 0 to 780.
        builder.ggqh(new RectangleF(0f, pageBounds.Y, currentPage.GetWidth(), pageBounds.Height - cutShift));
        
        GroupElement2 clipped = new GroupElement2();
        PathElement clip = new PathElement();
        clip.__n0e5adb02bc38ca699b6bf8d1(builder);
        // The clip path is set on a new wrapper group through __n397101da7ccf4d45eba3955f, and the
        // part becomes that wrapper's child.
        clipped.__n397101da7ccf4d45eba3955f(clip);
        clipped.__n0e5adb02bc38ca699b6bf8d1(group);
        currentPage.__n0e5adb02bc38ca699b6bf8d1(clipped);
    }
    public override void __n21a03e60cfa46910f4e3cfdd(ResizableBox page)
    {
        // Pops the output page pushed when the page visit started.
        containerStack.Pop();
    }
    /// <summary>
    /// Copies a group's matrix and __n08fe3d29fc8da9203ea83161 but no children. The matrices go
    /// through ceyp, and the __n08fe3d29fc8da9203ea83161 value is passed over, then given a ceyp
    /// result of its own matrix.
    /// </summary>
    private GroupElement2 CopyGroupShell(GroupElement2 group)
    {
        GroupElement2 copy = new GroupElement2();
        if (group.__n62113db0f464700548065f01() != null)
            copy.__nc363e933b88a7a69dd0ba03f(group.__n62113db0f464700548065f01().ceyp());
        if (group.__n08fe3d29fc8da9203ea83161() != null)
        {
            copy.__n397101da7ccf4d45eba3955f(group.__n08fe3d29fc8da9203ea83161());
            if (group.__n08fe3d29fc8da9203ea83161().__n62113db0f464700548065f01() != null)
                copy.__n08fe3d29fc8da9203ea83161().__nc363e933b88a7a69dd0ba03f(group.__n08fe3d29fc8da9203ea83161().__n62113db0f464700548065f01().ceyp());
            
        }
        return copy;
    }
    public override void __na53cd88f3d1898b3a4cc536e(GroupElement2 group)
    {
        // The shell is attached to the container on top and pushed, so containerStack holds the
        // chain of open groups that BuildContainerChain copies.
        GroupElement2 copy = this.CopyGroupShell(group);
        containerStack.Peek().__n0e5adb02bc38ca699b6bf8d1(copy);
        containerStack.Push(copy);
    }
    public override void __nde209e84469bb0818b7a3782(GroupElement2 group)
    {
        // Pops the shell pushed for this group.
        containerStack.Pop();
    }
    internal static RectangleF MeasureBounds(Element4 element)
    {
        // A fresh BoundsCalculator4 is used for every measurement.
        BoundsCalculator4 calculator = new BoundsCalculator4();
        return calculator.gpga(element);
    }
    private GroupElement2 BuildContainerChain(ref GroupElement2 root)
    {
        // root receives a new empty outer group, and the innermost shell is returned.
        // Stack.ToArray lists the top first, so starting at Length - 2 skips the output page at
        // the bottom: with the stack page, A, B (B on top), the result is root, then A', then B',
        // and B' is returned. The cast needs every entry above the bottom to be a GroupElement2.
        var chain = new GroupElement2();
        root = chain;
        if (containerStack.Count > 1)
        {
            Container3[] containers = containerStack.ToArray();
            for (int pt = containers.Length - 2; pt >= 0; pt--)
            {
                GroupElement2 shell = CopyGroupShell((GroupElement2)containers[pt]);
                chain.__n0e5adb02bc38ca699b6bf8d1(shell);
                
                chain = shell;
                
            }
        }
        return chain;
    }
    private GroupElement2 FindRootGroup(Element4 element)
    {
        // Follows ctbk() until it returns null, then casts that element; one that is not a
        // GroupElement2 throws InvalidCastException.
        if (element.ctbk() == null)
        {
            
            return (GroupElement2)element;
        }
        else
        {
            return FindRootGroup(element.ctbk());          
        }
    }
    /// <summary>
    /// Walks down the first children that are groups and returns null if any group on the way is
    /// empty. The recursive call returns child or null, so each level passes child to
    /// __nc6525383ae6ded217a3db291. A child with a __n08fe3d29fc8da9203ea83161 is then added back.
    /// Otherwise its matrix is combined into group's with MatrixOrder.Prepend, a new
    /// TransformMatrix2 being made if group had none, and its children are added after group's
    /// remaining ones.
    /// </summary>
    private GroupElement2 FlattenFirstChild(GroupElement2 group)
    {
        if (group.__n64eb089132e564ee1e3fe61e() == 0)
            return null;
        GroupElement2 child = group[0] as GroupElement2;
        if (child == null)
            return group;
        GroupElement2 flattened = FlattenFirstChild(child);
        if (flattened == null)
            return null;
        
        group.__nc6525383ae6ded217a3db291(child);
        
        if (flattened.__n08fe3d29fc8da9203ea83161() == null)
        {
            if (flattened.__n62113db0f464700548065f01() != null)
            {
                if (group.__n62113db0f464700548065f01() == null)
                    group.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2());
                group.__n62113db0f464700548065f01().ceyc(flattened.__n62113db0f464700548065f01(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
            }
            for (int pj = 0; pj < flattened.__n64eb089132e564ee1e3fe61e(); pj++)
            {
                group.__n0e5adb02bc38ca699b6bf8d1(flattened[pj]);
            }
        }
        else
        {
            group.__n0e5adb02bc38ca699b6bf8d1(flattened);
        }
        
        return group;
    }
    private void AddPendingItem(Element4 element)
    {
        GroupElement2 root = null;
        // Each leaf gets its own wrapper chain, so it can be moved between pages alone. The flags:
        // first if element is a marked key, split if it is a PathElement with a non-null
        // __n3fa2279ce681031dc3ea2935, continued for any PathElement.
        GroupElement2 container = this.BuildContainerChain(ref root);
        container.__n0e5adb02bc38ca699b6bf8d1(element);
        pendingItems.Add(new PagedLayoutBuilder.PageItem(root, markedElements.ContainsKey(element), element is PathElement && ((PathElement)element).__n3fa2279ce681031dc3ea2935() != null, element is PathElement));
	}
    public override void __n667d3ed1d2e5a9af48b1bdcf(TextElement element)
    {
        AddPendingItem(element);
    }

    public override void __n77231d2755165e200372be04(PathElement element)
    {
        // A PathElement is queued here as one item.
        AddPendingItem(element);
    }

    public override void __n23b308215a8c2ac6b4aed4e9(ImageElement5 element)
    {
        AddPendingItem(element);
    }

    public override void __n30b01f9f09834ea1691719b1(AttributeElement element)
    {
        AddPendingItem(element);
    }

    public override void __n9b1f03a45de30f0c236be1ba(BlendMode3 element)
    {
        AddPendingItem(element);
    }

    public override void __n2715c79434a8c76495cd1b34(AnnotationElement element)
    {
        AddPendingItem(element);
    }

    public override void __n26ddadcd96ff4e6914fd4267(CheckboxState element)
    {
        AddPendingItem(element);
    }

    public override void __nd7378a5403e778cccc4c0187(LabelShape element)
    {
        AddPendingItem(element);
    }

    public override void __n07fd6747accfea32955d99f2(VisitableNode2 element)
    {
        AddPendingItem(element);
    }

    public override void __n85d49ad3f8bd2da4bb7e0957(TextElement3 element)
    {
        AddPendingItem(element);
    }
    public override bool __nd9a8eb5a42e51b9c51607c28(AncestorNode element)
    {
        AddPendingItem(element);
        return true;
    }
    
}
