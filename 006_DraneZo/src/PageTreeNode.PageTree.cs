/*
 * Models one node of a page tree stored as a dictionary that is either a branch, holding a
 * children array and a page count, or a leaf page. The dictionary, node kind, parent, child list
 * and resources are resolved lazily and cached in fields. Page indices are 1-based. Lookups walk
 * the children while a running position counts the pages before the current child, descending into
 * a branch whose count covers the target. Inserting or removing a page edits one children array
 * and then adjusts the count entry of that node and of every ancestor.
 */
using DraneZo;
using System;
using System.Collections.Generic;

internal sealed partial class PageTreeNode : ModelBase, IPageNode, Host, IPdfValue, FormContext, IPage, ElementHandle
{
    /// <summary>
    /// Builds an empty branch: a fresh object number from the owner, a type name, an empty children
    /// array and a count of zero.
    /// </summary>
    internal PageTreeNode(FormContext owner) : base(owner, owner.ResolveObject().NextObjectNumber(), 0)
    {
        PdfDictionary dictionary = CurveFactory.CreateDictionary((FormContext)this);
        dictionary.Add(StringTable.GetString(-319905397), CurveFactory.CreateName(StringTable.GetString(-319913576)));
        dictionary.Add(StringTable.GetString(-319946182), CurveFactory.CreateArray(owner));
        dictionary.Add(StringTable.GetString(-319946441), CurveFactory.CreateNumber(0));
        SetValue(dictionary);
    }

    /// <summary>
    /// Builds a leaf: a type name, a parent entry pointing at the given node, and a four-number box
    /// array of 0, 0, 595 and 842.
    /// </summary>
    internal PageTreeNode(IPageNode parentNode) : base((FormContext)parentNode, ((FormContext)parentNode).ResolveObject().NextObjectNumber(), 0)
    {
        PdfDictionary dictionary = CurveFactory.CreateDictionary((FormContext)this);
        dictionary.Add(StringTable.GetString(-319905397), CurveFactory.CreateName(StringTable.GetString(-319943348)));
        dictionary.Add(StringTable.GetString(-319946383), parentNode);
        EntryList box = new AnnotationAction(dictionary);
        box.Add(new PdfNumberValue(0.0));
        box.Add(new PdfNumberValue(0.0));
        box.Add(new PdfNumberValue(595.0));
        box.Add(new PdfNumberValue(842.0));
        dictionary.Add(StringTable.GetString(-319946220), box);
        SetValue(dictionary);
    }

    private PdfDictionary GetDictionary()
    {
        // A null resolution is not cached, so it is re-resolved on every call.
        if (this.resolvedDictionary == null)
        {
            this.resolvedDictionary = (PdfDictionary)ResolvedValue();
        }
        return this.resolvedDictionary;
    }

    public bool IsLeaf()
    {
        if (this.nodeKind == NodeKind.Unknown)
        {
            if (this.GetDictionary() == null)
            {
                throw new DocumentFormatException(StringTable.GetString(-320410713));
            }
            // A children-array entry means a branch, but this returns before setting nodeKind, so
            // the check repeats on each call.
            if (this.GetDictionary().ContainsKey(StringTable.GetString(-319946182)))
            {
                return false;
            }
            if (this.GetDictionary().ContainsKey(StringTable.GetString(-319905397)) || this.GetDictionary().ContainsKey(StringTable.GetString(-319899155)))
            {
                // The type entry may be absent when only the second key matched; the fallback below
                // then classifies the node.
                IPdfValue typeEntry = this.GetDictionary().Get(StringTable.GetString(-319905397));
                string type = typeEntry == null ? null : typeEntry.GetFont().GetText();
                if (type == StringTable.GetString(-319943348) || type == StringTable.GetString(-319899155))
                {
                    this.nodeKind = NodeKind.Leaf;
                }
                else
                if (type == StringTable.GetString(-319913576))
                {
                    this.nodeKind = NodeKind.Branch;
                }
            }
            if (this.nodeKind == NodeKind.Unknown)
            {
                // With no usable type, a node is a leaf only when it has neither a children array
                // nor a count.
                this.nodeKind = (!this.GetDictionary().ContainsKey(StringTable.GetString(-319946182)) && !this.GetDictionary().ContainsKey(StringTable.GetString(-319946441)) ? NodeKind.Leaf : NodeKind.Branch);
            }
        }
        return this.nodeKind == NodeKind.Leaf;
    }

    public AnnotationList Resources()
    {
        // Only leaves get resources created; for a branch this returns whatever the field already
        // holds.
        if (this.IsLeaf() && this.resources == null)
        {
            this.resources = CurveFactory.CreateResources(this);
        }
        return this.resources;
    }

    public IPageNode Parent()
    {
        if (this.parent == null)
        {
            // A missing or null parent entry leaves parent null, which marks the root, and the
            // lookup is repeated on later calls.
            IPdfValue value = this.GetDictionary().Get(StringTable.GetString(-319946383));
            if (value != null)
            {
                if (!value.IsNull())
                {
                    this.parent = CurveFactory.CreatePageNode(value.AsSelf());
                }
            }
        }
        return this.parent;
    }

    public PageContent2 Content()
    {
        if (this.IsLeaf())
        {
            if (this.pageContent == null)
            {
                this.pageContent = CurveFactory.CreatePageContent((IPage)this);
            }
            return this.pageContent;
        }
        // Branches have no page content.
        return null;
    }

    public IPageNode Root()
    {
        IPageNode ancestor = this.Parent();
        IPageNode root = this;
        while (ancestor != null)
        {
            root = ancestor;
            ancestor = root.Parent();
        }
        return root;
    }

    public IPageNode[] ChildArray()
    {
        // Leaves always get null; branches get a cached snapshot that InsertChild and RemoveChild
        // discard.
        if (this.childArray == null && !this.IsLeaf())
        {
            this.childArray = BuildChildArray();
        }
        return this.childArray;
    }

    public System.Collections.Generic.IList<IPageNode> ChildNodes()
    {
        if (this.childNodes == null)
        {
            EntryList kids = this.GetDictionary().Get(StringTable.GetString(-319946182)).GetArray();
            this.childNodes = new System.Collections.Generic.List<IPageNode>();
            for (int index = 0; index < kids.Count(); index++)
            {
                // Each entry of the children array is wrapped as a node, so the list order matches
                // the stored array order.
                this.childNodes.Add(CurveFactory.CreatePageNode(kids[index].AsSelf()));
            }
        }
        return this.childNodes;
    }

    public IContentValue PageCount()
    {
        if (this.IsLeaf())
        {
            // A leaf reports zero, so callers count leaves themselves by advancing the position by
            // one.
            return CurveFactory.CreateNumber(0);
        }
        return this.GetDictionary().Get(StringTable.GetString(-319946441)).GetBaseValue();
    }

    private void SetPageCount(IContentValue count)
    {
        if (count != null)
        {
            this.GetDictionary().Set(StringTable.GetString(-319946441), count);
            return;
        }
        throw new System.ArgumentNullException(StringTable.GetString(-320410777));
    }

    public IPage GetPage(int index)
    {
        // Clamps the index to 1..Count+1; with Count 5, an index of 9 becomes 6 and -2 becomes 1.
        // Index 6 then makes FindPage return null, since 0 + 5 < 6.
        index = index <= this.PageCount().ToInt32() + 1 ? index : this.PageCount().ToInt32() + 1;
        index = index < 1 ? 1 : index;
        IPageNode ancestor = this.Parent();
        while (ancestor != null)
        {
            IPdfValue value;
            if (!ancestor.IsReference())
            {
                value = ancestor;
            }
            else
            {
                value = ancestor.AsSelf().ResolveObject();
            }
            if (value.IsNull())
            {
                break;
            }
            ancestor = ancestor.Parent();
        }
        int position = 0;
        return this.FindPage(index, ref position);
    }

    public IPage InsertPage(int index)
    {
        index = index <= this.PageCount().ToInt32() + 1 ? index : this.PageCount().ToInt32() + 1;
        index = index < 1 ? 1 : index;
        int position = 0;
        IPageNode target = this;
        // Indices within the existing pages need the leaf's parent and slot; Count+1 appends to
        // this node's own children array.
        if (index <= this.PageCount().ToInt32())
        {
            target = this.FindInsertionNode(index, ref position);
        }
        else
        {
            position = this.GetDictionary().Get(StringTable.GetString(-319946182)).GetArray().Count();
        }
        IPageNode page = ((PageTreeNode)target).InsertChild(position);
        // The new leaf's content is initialized before its resources are checked, and a missing
        // media or crop box raises an exception.
        page.Content().Initialize();
        if (page.Resources().MediaBox() == null)
        {
            throw new System.NullReferenceException(StringTable.GetString(-319946220));
        }
        if (page.Resources().CropBox() == null)
        {
            throw new System.NullReferenceException(StringTable.GetString(-319943944));
        }
        return page;
    }

    /// <summary>
    /// This accepts 1..Count. Any other index returns false.
    /// </summary>
    public bool RemovePage(int index)
    {
        if (index > this.PageCount().ToInt32() || index < 1)
        {
            return false;
        }
        int position = 0;
        // FindInsertionNode returns the node whose children array holds the page, with position
        // set to its slot there.
        return ((PageTreeNode)this.FindInsertionNode(index, ref position)).RemoveChild(position, index);
    }

    public IPage AppendPage()
    {
        // Count+1 always takes InsertPage's append path.
        return this.InsertPage(this.PageCount().ToInt32() + 1);
    }

    private bool RemoveChild(int position, int pageIndex)
    {
        EntryList kids = this.GetDictionary().Get(StringTable.GetString(-319946182)).GetArray();
        // The page is looked up from the root before the array is changed, so pageIndex still
        // refers to the page being removed.
        IPage page = this.Root().GetPage(pageIndex);
        ((IPdfObject)this).ResolveObject().Unregister((Host)page);
        kids.RemoveAt(position);
        this.SetPageCount(CurveFactory.CreateNumber(this.PageCount().ToInt32() - 1));
        PageTreeNode ancestor = (PageTreeNode)this.Parent();
        if (ancestor != null)
        {
            // Only the direct parent's cached child views are cleared; higher ancestors keep
            // theirs.
            ancestor.childArray = null;
            ancestor.childNodes = null;
        }
        while (ancestor != null)
        {
            // Every ancestor's count drops by one so the counts still total the leaves beneath
            // them.
            ancestor.SetPageCount(CurveFactory.CreateNumber(ancestor.PageCount().ToInt32() - 1));
            ancestor = (PageTreeNode)ancestor.Parent();
        }
        if (this.childNodes != null)
        {
            // This node's cached list is updated in place rather than rebuilt from the dictionary.
            this.childNodes.RemoveAt(position);
        }
        this.childArray = null;
        return true;
    }

    private IPageNode InsertChild(int position)
    {
        if (this.IsLeaf())
        {
            throw new System.InvalidOperationException(StringTable.GetString(-320410772));
        }
        EntryList kids = this.GetDictionary().Get(StringTable.GetString(-319946182)).GetArray();
        PageTreeNode child = new PageTreeNode((IPageNode)this);
        kids.Insert(child, position);
        this.SetPageCount(CurveFactory.CreateNumber(this.PageCount().ToInt32() + 1));
        PageTreeNode ancestor = (PageTreeNode)this.Parent();
        while (ancestor != null)
        {
            // Mirrors RemoveChild: each ancestor's count rises by one.
            ancestor.SetPageCount(CurveFactory.CreateNumber(ancestor.PageCount().ToInt32() + 1));
            ancestor = (PageTreeNode)ancestor.Parent();
        }
        if (this.childNodes != null)
        {
            this.childNodes.Insert(position, child);
        }
        this.childArray = null;
        return child;
    }

    /// <summary>
    /// Example with children [leaf, branch of 3 leaves, leaf] and index 3: the first leaf makes
    /// position 1; the branch covers 3 + 1 &gt;= 3, so recursion enters it; its second leaf matches
    /// 2 + 1 == 3, returning the branch with position 1.
    /// </summary>
    private IPageNode FindInsertionNode(int index, ref int position)
    {
        for (int child = 0; child < this.ChildNodes().Count; child++)
        {
            if (this.ChildNodes()[child].IsLeaf() && position + 1 == index)
            {
                position = child;
                return this;
            }
            if (this.ChildNodes()[child].IsLeaf())
            {
                position++;
            }
            else
            {
                // If the pages already counted exceed the index, the slot is this branch child's
                // own position.
                if (position > index)
                {
                    position = child;
                    return this;
                }
                if (this.ChildNodes()[child].PageCount().ToInt32() + position >= index)
                {
                    return ((PageTreeNode)this.ChildNodes()[child]).FindInsertionNode(index, ref position);
                }
                position += this.ChildNodes()[child].PageCount().ToInt32();
            }
        }
        // When no child matches, position is set to this node's page count and this node is
        // returned.
        position = this.PageCount().ToInt32();
        return this;
    }

    private IPageNode FindPage(int index, ref int position)
    {
        // Returns null right away when the index lies beyond the pages of this subtree.
        if (position + this.PageCount().ToInt32() < index)
        {
            return null;
        }
        for (int child = 0; child < this.ChildNodes().Count; child++)
        {
            if (this.ChildNodes()[child].IsLeaf() && position + 1 == index)
            {
                return this.ChildNodes()[child];
            }
            if (this.ChildNodes()[child].IsLeaf())
            {
                position++;
                continue;
            }
            if (position > index)
            {
                break;
            }
            else
            {
                if (this.ChildNodes()[child].PageCount().ToInt32() + position >= index)
                {
                    return ((PageTreeNode)this.ChildNodes()[child]).FindPage(index, ref position);
                }
                position += this.ChildNodes()[child].PageCount().ToInt32();
                continue;
            }
        }
        return null;
    }

    private IPageNode[] BuildChildArray()
    {
        IPageNode[] children = new IPageNode[this.ChildNodes().Count];
        for (int child = 0; child < this.ChildNodes().Count; child++)
        {
            // Reads the field directly because the ChildNodes() call above has already filled it.
            children[child] = this.childNodes[child];
        }
        return children;
    }
}
