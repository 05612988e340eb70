/*
 * Wraps one dictionary of the document's page tree and works out, once, whether it is a page or a
 * node that holds other nodes. Children, parent, page box data and structure are built on first
 * use and cached. Page numbers are 1-based and are found by walking the children in order while
 * adding up the count entry (key 1580219903) of each inner node. Inserting or removing a page
 * edits the child list (key 1580231742), moves this node's count and every ancestor's count by the
 * same amount, and drops cached child arrays. CopyPages and ImportPage rebuild pages under another
 * tree through a GraphCloner.
 */
using System;
using System.Collections.Generic;
using DraneZo;

/// <summary>
/// Node of the document's page tree.
/// </summary>
internal sealed class PageTreeNode : LazyPdfObject, IElementNode, IPageContext, IChannelState, IStreamObject, DocumentContext, ITreeNavigator
{
    /// <summary>
    /// Filled by GetDict on first use.
    /// </summary>
    private INamedValueMap dictionary;

    private INode2 structure;

    private PageBoxBase resources;

    private List<IElementNode> children;

    private IElementNode[] childArray;

    private IElementNode parent;

    /// <summary>
    /// Zero means the node has not been classified yet; IsEmpty sets it once and reuses it
    /// afterwards.
    /// </summary>
    private ContentBlock2 state;

    /// <summary>
    /// Initializes a new root node of the page tree.
    /// </summary>
    /// <param name="context">The document context.</param>
    internal PageTreeNode(DocumentContext context)
        : base(context, context.GetDocument().GetVersion(), 0)
    {
        // A new inner node starts with a type name, an empty child list and a count of 0, so
        // IsEmpty classifies it as PageTree through the child key and GetValue reports 0.
        INamedValueMap dict = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
        dict.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580717382)));
        dict.SetChild(StringDecoder2.GetString(1580231742), (IStreamObject)PdfObjectFactory.CreateArray(context));
        dict.SetChild(StringDecoder2.GetString(1580219903), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        Value(dict);
    }

    /// <summary>
    /// Initializes a new node over an existing dictionary.
    /// </summary>
    /// <param name="dict">The dictionary.</param>
    internal PageTreeNode(INamedValueMap dict)
        : base((DocumentContext)dict, dict.GetDocument().GetVersion(), 0)
    {
        // Nothing is classified here; the first IsEmpty call inspects this dictionary.
        Value(dict);
    }

    /// <summary>
    /// Initializes a new page node below the given parent.
    /// </summary>
    /// <param name="parentNode">The parent.</param>
    internal PageTreeNode(IElementNode parentNode)
        : base((DocumentContext)parentNode, parentNode.GetDocument().GetVersion(), 0)
    {
        // The new page gets a type name, a reference to its parent and a box array of 0, 0, 595,
        // 842. The parent's child list and counts are left alone; InsertChild or AppendChild adds
        // the page to them.
        INamedValueMap dict = PdfObjectFactory.CreateStreamDictionary(this, default(bool?));
        dict.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580483708)));
        dict.SetChild(StringDecoder2.GetString(1580231945), (IStreamObject)parentNode);
        IMutableNodeList box = new JsonArrayNode((DocumentContext)dict);
        box.Add((IStreamObject)new NumericValue4(0d));
        box.Add((IStreamObject)new NumericValue4(0d));
        box.Add((IStreamObject)new NumericValue4(595d));
        box.Add((IStreamObject)new NumericValue4(842d));
        dict.SetChild(StringDecoder2.GetString(1580231684), (IStreamObject)box);
        Value(dict);
    }

    /// <summary>
    /// If Resolve does not yield an INamedValueMap the field stays null, and the next call tries
    /// again.
    /// </summary>
    private INamedValueMap GetDict()
    {
        if (dictionary == null)
        {
            dictionary = (object)Resolve() as INamedValueMap;
        }
        return dictionary;
    }

    /// <summary>
    /// Returns the kind of this node.
    /// </summary>
    public ContentBlock2 GetContents()
    {
        return state;
    }

    /// <summary>
    /// Returns true if the node is a page and false if it holds other nodes.
    /// </summary>
    public bool IsEmpty()
    {
        // Classification order: no dictionary gives Unknown; a child-list key gives PageTree; a
        // page type name gives Page; the tree type name together with a count gives PageTree.
        // Anything still undecided falls to the last step.
        if (state == 0)
        {
            INamedValueMap dict = GetDict();
            if (dict == null)
            {
                state = ContentBlock2.Unknown;
                return false;
            }
            if (dict.ContainsKey(StringDecoder2.GetString(1580231742)))
            {
                state = ContentBlock2.PageTree;
                return false;
            }
            if (dict.ContainsKey(StringDecoder2.GetString(1580725613)) || dict.ContainsKey(StringDecoder2.GetString(1580727622)))
            {
                // This branch is also entered when only the second key is present; the type lookup
                // then finds no type and the fallback below decides.
                IStreamObject typeEntry = dict.GetChild(StringDecoder2.GetString(1580725613));
                string type = typeEntry == null ? null : typeEntry.GetYuv().GetName();
                if (type == StringDecoder2.GetString(1580483708) || type == StringDecoder2.GetString(1580727622))
                {
                    state = ContentBlock2.Page;
                }
                else if (type == StringDecoder2.GetString(1580717382) && dict.ContainsKey(StringDecoder2.GetString(1580219903)))
                {
                    state = ContentBlock2.PageTree;
                }
            }
            if (state == 0)
            {
                // Fallback when no rule above matched. For example, a dictionary with a count but
                // no type and no child list is taken as PageTree, and one with neither a count nor
                // a child list is taken as Page.
                state = (dict.ContainsKey(StringDecoder2.GetString(1580219903)) ? ContentBlock2.PageTree : ContentBlock2.Page);
            }
        }
        return state == ContentBlock2.Page;
    }

    /// <summary>
    /// Returns the page box information; only pages have it.
    /// </summary>
    public PageBoxBase GetResources()
    {
        // Inner and Unknown nodes never build this object and return null.
        if (IsEmpty() && resources == null)
        {
            resources = PdfObjectFactory.CreateDestination(this);
        }
        return resources;
    }

    /// <summary>
    /// The method for getting parent.
    /// </summary>
    public IElementNode GetParentElement()
    {
        if (parent == null)
        {
            // When the entry is missing, or HasFme is true, the cache stays null and the entry is
            // read again on the next call.
            IStreamObject item = GetDict().GetChild(StringDecoder2.GetString(1580231945));
            if (item != null)
            {
                if (!item.HasFme())
                {
                    parent = PdfObjectFactory.CreateFormField(item.GetWav());
                }
            }
        }
        return parent;
    }

    /// <summary>
    /// Replaces only the cached parent; the dictionary's parent entry is not changed.
    /// </summary>
    internal void SetParent(IElementNode node)
    {
        parent = node;
    }

    /// <summary>
    /// Returns the structure of the page, or null if the node is not a page.
    /// </summary>
    public INode2 GetStructure()
    {
        // Only pages have a structure; inner nodes get null.
        if (IsEmpty())
        {
            if (structure == null)
            {
                structure = PdfObjectFactory.CreateXObject(this);
            }
            return structure;
        }
        return null;
    }

    /// <summary>
    /// Returns the topmost node of the tree.
    /// The root node returns itself.
    /// </summary>
    public IElementNode GetPrevious()
    {
        // Climbs parent links until a node has no parent, so a root with no parent returns itself.
        IElementNode current = GetParentElement();
        IElementNode root = this;
        while (current != null)
        {
            root = current;
            current = root.GetParentElement();
        }
        return root;
    }

    /// <summary>
    /// Returns the child nodes as an array.
    /// </summary>
    public IElementNode[] GetChildArray()
    {
        // Pages get null. The array stays cached until an insert, remove or attach sets it back to
        // null.
        if (childArray == null && !IsEmpty())
        {
            childArray = BuildChildArray();
        }
        return childArray;
    }

    /// <summary>
    /// Returns the collection of child nodes.
    /// </summary>
    public IList<IElementNode> GetChildren()
    {
        if (children == null)
        {
            LoadChildren();
        }
        return children;
    }

    /// <summary>
    /// Each child-list element becomes a node. A reference is wrapped by CreateFormField, and a
    /// direct dictionary by CreateFormFieldFromDictionary. Anything else adds a null placeholder,
    /// so list slots keep lining up with the dictionary's entries.
    /// </summary>
    private void LoadChildren()
    {
        children = new List<IElementNode>();
        IStreamObject kids = GetDict().GetChild(StringDecoder2.GetString(1580231742));
        if (kids != null)
        {
            IMutableNodeList list = kids.GetSdl();
            for (int i = 0; i < list.GetCount(); i++)
            {
                IChannelState reference = list[i].GetWav();
                if (reference == null)
                {
                    INamedValueMap childDict = list[i].GetDictionary();
                    if (childDict != null)
                    {
                        children.Add(PdfObjectFactory.CreateFormFieldFromDictionary(childDict));
                    }
                    else
                    {
                        children.Add((IElementNode)null);
                    }
                }
                else
                {
                    children.Add(PdfObjectFactory.CreateFormField(reference));
                }
            }
            return;
        }
        // A node without a child list, such as a page, makes this throw.
        throw new ArgumentException(StringDecoder2.GetString(1581182167));
    }

    /// <summary>
    /// Returns the count of pages below this node.
    /// </summary>
    public INumericValue GetValue()
    {
        // Pages and Unknown nodes report 0 pages below them; only inner nodes read their count
        // entry.
        if (IsEmpty())
        {
            return PdfObjectFactory.CreateNumber(0);
        }
        if (GetContents() == ContentBlock2.Unknown)
        {
            return PdfObjectFactory.CreateNumber(0);
        }
        return GetDict().GetChild(StringDecoder2.GetString(1580219903)).GetSm();
    }

    private void SetCount(INumericValue count)
    {
        if (count == null)
        {
            // A null count is rejected before the dictionary is touched.
            throw new ArgumentNullException(StringDecoder2.GetString(1581182202));
        }
        GetDict().AddChild(StringDecoder2.GetString(1580219903), (IStreamObject)count);
    }

    /// <summary>
    /// Returns the page with the given number.
    /// </summary>
    /// <param name="index">The page number.</param>
    /// <returns>The page.</returns>
    public IPageContext GetNode(int index)
    {
        // The number is clamped into 1..count+1. With 3 pages, 10 becomes 4; FindNode then finds
        // position 0 plus count 3 below 4 and returns null. 0 becomes 1.
        int last = GetValue().IntValue() + 1;
        if (index > last)
        {
            index = last;
        }
        if (index < 1)
        {
            index = 1;
        }
        int position = 0;
        return FindNode(index, ref position);
    }

    /// <summary>
    /// Inserts a new page at the given number.
    /// </summary>
    /// <param name="index">The page number.</param>
    /// <returns>The new page.</returns>
    public IPageContext InsertNode(int index)
    {
        // The same clamp as GetNode. With 3 pages, 9 becomes 4, which means append.
        index = index <= GetValue().IntValue() + 1 ? index : GetValue().IntValue() + 1;
        index = index < 1 ? 1 : index;
        int position = 0;
        IElementNode target = this;
        // A number within the current pages selects the node holding that page and its slot, and
        // the new page takes that slot, pushing the old one back. Otherwise the page is added
        // after the last slot of this node's own child list.
        if (index <= GetValue().IntValue())
        {
            target = FindInsertionPoint(index, ref position);
        }
        else
        {
            position = GetDict().GetChild(StringDecoder2.GetString(1580231742)).GetSdl().GetCount();
        }
        IElementNode page = ((PageTreeNode)target).InsertChild(position);
        // After insertion the new page's structure is created, then its page box data must yield
        // the two entries checked below; if either is missing, an exception is thrown.
        page.GetStructure().CreateWithFlag(true);
        if (page.GetResources().MediaBox() == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1580231684));
        }
        if (page.GetResources().PageTree() == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1580206073));
        }
        return page;
    }

    /// <summary>
    /// Removes the page with the given number.
    /// </summary>
    /// <param name="index">The page number.</param>
    /// <returns>true if the page was removed.</returns>
    public bool HasChild(int index)
    {
        // Numbers outside 1..count are rejected.
        if (index > GetValue().IntValue() || index < 1)
        {
            return false;
        }
        int position = 0;
        // FindInsertionPoint returns the inner node that directly holds the page and sets position
        // to the page's slot in it.
        return ((PageTreeNode)FindInsertionPoint(index, ref position)).RemoveChild(position, index);
    }

    /// <summary>
    /// Appends a new page after the last one.
    /// </summary>
    /// <returns>The new page.</returns>
    public IPageContext GetParent()
    {
        // Passing count+1 to InsertNode puts the new page at the end.
        return InsertNode(GetValue().IntValue() + 1);
    }

    private bool RemoveChild(int index, int pageNumber)
    {
        // index is a slot in this node's child list, not a page number.
        IMutableNodeList kids = GetDict().GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
        IElementNode child = GetChildArray()[index];
        // The page object is removed from the document before the list entry, while GetChildArray
        // still holds it at this slot.
        GetDocument().RemoveObject((IChannelState)child);
        kids.RemoveAt(index);
        SetCount(PdfObjectFactory.CreateNumber(GetValue().IntValue() - 1));
        PageTreeNode node = (PageTreeNode)GetParentElement();
        if (node != null)
        {
            // Only the direct parent's cached child lists are dropped; the ancestors' counts are
            // lowered in the loop below.
            node.childArray = null;
            node.children = null;
        }
        while (node != null)
        {
            node.SetCount(PdfObjectFactory.CreateNumber(node.GetValue().IntValue() - 1));
            node = (PageTreeNode)node.GetParentElement();
        }
        if (children != null)
        {
            // Keeps a loaded child cache lined up with the dictionary list after the removal.
            children.RemoveAt(index);
        }
        childArray = null;
        return true;
    }

    private IElementNode InsertChild(int index)
    {
        // Pages cannot hold children, so inserting under one throws.
        if (IsEmpty())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581182095));
        }
        IMutableNodeList kids = GetDict().GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
        PageTreeNode page = new PageTreeNode((IElementNode)this);
        kids.Insert(page, index);
        // This node and every ancestor gain one page, so numbering from the root stays consistent.
        SetCount(PdfObjectFactory.CreateNumber(GetValue().IntValue() + 1));
        PageTreeNode node = (PageTreeNode)GetParentElement();
        while (node != null)
        {
            node.SetCount(PdfObjectFactory.CreateNumber(node.GetValue().IntValue() + 1));
            node = (PageTreeNode)node.GetParentElement();
        }
        if (children != null)
        {
            children.Insert(index, page);
        }
        childArray = null;
        return page;
    }

    /// <summary>
    /// Unlike InsertChild, no count is changed here; CopyPages and CopyNode write counts after the
    /// copy is done.
    /// </summary>
    private IElementNode AppendChild()
    {
        IMutableNodeList kids = GetDict().GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
        PageTreeNode page = new PageTreeNode((IElementNode)this);
        kids.Add((IStreamObject)page);
        if (children != null)
        {
            children.Add(page);
        }
        childArray = null;
        return page;
    }

    /// <summary>
    /// Copies the pages below this node into a new tree of the given document.
    /// </summary>
    internal IElementNode CopyPages(DocumentContext context, GraphCloner cloner)
    {
        // The copy goes into a new root in the target context. A page is copied as a single child;
        // otherwise each child is copied in turn. The count is written afterwards, for example two
        // pages plus a subtree of three gives 5.
        int count = 0;
        PageTreeNode root = new PageTreeNode(context);
        if (IsEmpty())
        {
            count += CopyNode(this, root, cloner, context);
        }
        else
        {
            foreach (IElementNode item in GetChildren())
            {
                count += CopyNode(item, root, cloner, context);
            }
        }
        root.GetDictionary().AddChild(StringDecoder2.GetString(1580219903), (IStreamObject)new NumericValue4((double)count));
        return root;
    }

    private int CopyNode(IElementNode source, PageTreeNode target, GraphCloner cloner, DocumentContext context)
    {
        int copied = 0;
        // A source whose GetLink is not null is skipped and adds 0 to the count.
        if (source.GetLink() != null)
        {
            return copied;
        }
        if (source.IsEmpty())
        {
            IElementNode page = target.AppendChild();
            // The page's media box becomes the box passed to PdfObjectWriter.WriteAnnotation. The
            // new page's box cache is then cleared before its structure is wired to the rebuilt
            // data.
            Rectangle box = Rectangle.FromBoxes(new IAxisRange[] { source.GetResources().MediaBox() });
            PdfObjectWriter.WriteAnnotation(source, page, cloner, box, context);
            page.GetResources().ClearCache();
            page.GetStructure().SetStyle(page.GetResources().PageTree());
            page.GetStructure().SetParent(page.GetResources().GetOwner());
            copied++;
            return copied;
        }
        // The inner node is built with the root constructor, so it starts with count 0. It is
        // linked to target through its parent entry and target's child list. Its real count is
        // written once its children have been copied.
        PageTreeNode node = new PageTreeNode(context);
        node.GetDictionary().AddChild(StringDecoder2.GetString(1580231945), (IStreamObject)target);
        target.GetDictionary().GetChild(StringDecoder2.GetString(1580231742)).GetSdl().Add((IStreamObject)node);
        int count = 0;
        foreach (IElementNode child in source.GetChildren())
        {
            count += CopyNode(child, node, cloner, context);
        }
        node.GetDictionary().AddChild(StringDecoder2.GetString(1580219903), (IStreamObject)new NumericValue4((double)count));
        copied += count;
        return copied;
    }

    /// <summary>
    /// Copies this page into the given node.
    /// </summary>
    internal void ImportPage(PageTreeNode target, GraphCloner cloner)
    {
        // Only pages are imported; inner nodes are ignored. The target's counts are not changed
        // here.
        if (!IsEmpty())
        {
            return;
        }
        IMutableNodeList kids = target.GetDict().GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
        PageTreeNode page = new PageTreeNode((IElementNode)target);
        kids.Add((IStreamObject)page);
        Rectangle box = Rectangle.FromBoxes(new IAxisRange[] { GetResources().MediaBox() });
        PdfObjectWriter.WriteAnnotation(this, page, cloner, box, target.GetContext());
        page.GetResources().ClearCache();
        page.GetStructure().SetStyle(page.GetResources().PageTree());
        page.GetStructure().SetParent(page.GetResources().GetOwner());
    }

    /// <summary>
    /// position counts pages passed so far. When the wanted page is a direct page child, position
    /// is reset to that child's slot and this node is returned. Example: children [page, inner(2),
    /// page] and index 3. The first page makes position 1. The inner node covers 2+1&gt;=3, so the
    /// search recurses into it with position 1. There, the first page makes position 2, and the
    /// second page matches with position set to slot 1.
    /// </summary>
    private IElementNode FindInsertionPoint(int index, ref int position)
    {
        for (int i = 0; i < GetChildren().Count; i++)
        {
            IElementNode child = GetChildren()[i];
            if (child.IsEmpty() && position + 1 == index)
            {
                position = i;
                return this;
            }
            if (child.IsEmpty())
            {
                position = position + 1;
            }
            else
            {
                if (position > index)
                {
                    position = i;
                    return this;
                }
                int count = child.GetValue().IntValue();
                if (count + position >= index)
                {
                    return ((PageTreeNode)child).FindInsertionPoint(index, ref position);
                }
                position = position + count;
            }
        }
        // If no child matched, position becomes this node's count and this node is returned.
        position = GetValue().IntValue();
        return this;
    }

    private IElementNode FindNode(int index, ref int position)
    {
        // A number beyond the pages under this node returns null at once.
        if (position + GetValue().IntValue() < index)
        {
            return null;
        }
        IList<IElementNode> items = GetChildren();
        int total = items.Count;
        for (int i = 0; i < total; i++)
        {
            IElementNode item = items[i];
            // Null and Unknown children are counted as one page each, so they can be returned
            // themselves.
            if (item == null || item.IsEmpty() || item.GetContents() == ContentBlock2.Unknown)
            {
                if (position + 1 == index)
                {
                    return item;
                }
                position = position + 1;
            }
            else
            {
                if (position > index)
                {
                    return null;
                }
                int length = item.GetValue().IntValue();
                if (length + position >= index)
                {
                    // The running position goes into the recursion, so the child continues
                    // counting from the pages already passed.
                    return ((PageTreeNode)item).FindNode(index, ref position);
                }
                position = position + length;
            }
        }
        return null;
    }

    private IElementNode[] BuildChildArray()
    {
        // A snapshot of the child list, loaded first if needed. Later edits are not seen until
        // childArray is reset.
        IElementNode[] result = new IElementNode[GetChildren().Count];
        for (int i = 0; i < GetChildren().Count; i++)
        {
            result[i] = children[i];
        }
        return result;
    }

    internal void AttachChild(IElementNode child)
    {
        // Only inner nodes can be attached; a page is rejected.
        if (child.IsEmpty())
        {
            throw new ArgumentException(StringDecoder2.GetString(1581182102));
        }
        int length = GetDictionary()[StringDecoder2.GetString(1580219903)].GetSm().IntValue();
        child.GetDictionary().AddChild(StringDecoder2.GetString(1580231945), (IStreamObject)this);
        GetDictionary()[StringDecoder2.GetString(1580231742)].GetSdl().Add((IStreamObject)child);
        // The new count is the old one plus the pages below the attached child, and the
        // ancestors' counts are raised by the same amount.
        GetDictionary().AddChild(StringDecoder2.GetString(1580219903), (IStreamObject)new NumericValue4((double)(length + child.GetValue().IntValue())));
        int added = child.GetValue().IntValue();
        PageTreeNode ancestor = (PageTreeNode)GetParentElement();
        while (ancestor != null)
        {
            ancestor.SetCount(PdfObjectFactory.CreateNumber(ancestor.GetValue().IntValue() + added));
            ancestor = (PageTreeNode)ancestor.GetParentElement();
        }
        childArray = null;
        if (children == null)
        {
            // When no cache exists yet, LoadChildren reads the updated dictionary, which already
            // contains the new child.
            LoadChildren();
            return;
        }
        children.Add(child);
    }
}
