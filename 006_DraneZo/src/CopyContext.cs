/// <summary>
/// Merges the logical structure of a source catalog into a target catalog. The constructor caches
/// the target's structure root and three of its sub-dictionaries. MergeResources copies the marking
/// flags, then takes one of two routes: it copies the whole source root when the target has none,
/// or it merges the role map, the numbered tree, the kids and the ID tree in that order. Every copy
/// goes through the converter, which must be set before merging starts. As a filter visitor, the
/// two Visit overloads receive source number-tree entries and re-insert copies under renumbered
/// keys through NumberingContext. RenumberTrailingPages shifts the struct-parent numbers of the
/// last pages and of their annotations by the stored next-key value.
/// </summary>
internal sealed class CopyContext : FilterTreeWalker.IFilterVisitor
{
    /// <summary>
    /// Used only by RenumberTrailingPages, which hands it each trailing page when the source
    /// catalog has no structure-root entry.
    /// </summary>
    private readonly IPageVisitor2 pageVisitor;

    /// <summary>
    /// The target catalog. It also owns the dictionaries and the indirect objects that this class
    /// creates.
    /// </summary>
    private readonly INamedNodeCollection catalog;

    /// <summary>
    /// Clones source objects into the target. It stays null until SetConverter is called, and
    /// MergeResources, MergeRoleMap, MergeParentTree, MergeKids and both Visit overloads
    /// dereference it.
    /// </summary>
    private ObjectCopier converter;

    /// <summary>
    /// Holds null when the catalog lacks a dictionary under the root key. LoadStructure refreshes
    /// it after a whole sub-dictionary has been copied in.
    /// </summary>
    private INamedNodeCollection structTreeRoot;

    private INamedNodeCollection roleMap;

    private INamedNodeCollection parentTree;

    private INamedNodeCollection idTree;

    public CopyContext(INamedNodeCollection targetCatalog, IPageVisitor2 visitor)
    {
        catalog = targetCatalog;
        pageVisitor = visitor;
        // Loads the structure first, so that MergeResources can tell whether the target already
        // has a root, a role map, a numbered tree and an ID tree.
        LoadStructure();
    }

    internal ObjectCopier GetConverter()
    {
        return converter;
    }

    internal void SetConverter(ObjectCopier value)
    {
        converter = value;
    }

    /// <summary>
    /// Each field is assigned only when its entry exists and reads as a dictionary. A missing entry
    /// therefore leaves the field with its earlier value rather than resetting it to null. A null
    /// catalog leaves every field untouched.
    /// </summary>
    private void LoadStructure()
    {
        if (catalog == null)
        {
            return;
        }
        // Checks both Contains and AsDictionary, because an entry of another type yields null from
        // AsDictionary.
        if (catalog.Contains(StringTable5.Lookup(-845039235))
            && catalog[StringTable5.Lookup(-845039235)].AsDictionary() != null)
        {
            structTreeRoot = catalog[StringTable5.Lookup(-845039235)].AsDictionary();
            if (structTreeRoot.Contains(StringTable5.Lookup(-844108846)))
            {
                if (structTreeRoot[StringTable5.Lookup(-844108846)].AsDictionary() != null)
                {
                    roleMap = structTreeRoot[StringTable5.Lookup(-844108846)].AsDictionary();
                }
            }
            if (structTreeRoot.Contains(StringTable5.Lookup(-844310167))
                && structTreeRoot[StringTable5.Lookup(-844310167)].AsDictionary() != null)
            {
                parentTree = structTreeRoot[StringTable5.Lookup(-844310167)].AsDictionary();
            }
            if (structTreeRoot.Contains(StringTable5.Lookup(-844306886))
                && structTreeRoot[StringTable5.Lookup(-844306886)].AsDictionary() != null)
            {
                idTree = structTreeRoot[StringTable5.Lookup(-844306886)].AsDictionary();
            }
        }
    }

    /// <summary>
    /// Returns the value's own flow node when it converts to one. Otherwise the value is wrapped in
    /// a new IPropertyOwner, owned by the catalog and numbered through AllocateObjectNumber.
    /// </summary>
    private IFlowNode EnsureIndirect(PdfObject value)
    {
        if (value.ToFlowNode() != null)
        {
            return value.ToFlowNode();
        }
        return new IPropertyOwner(catalog, catalog.GetStyle().AllocateObjectNumber(), 0, value);
    }

    /// <summary>
    /// Only true flags are propagated. A false or missing source flag leaves the target as it is,
    /// so a target flag that is already true is never cleared. For example, a source false and a
    /// target true leave the target true.
    /// </summary>
    private void CopyFlag(INamedNodeCollection target, INamedNodeCollection source, string key)
    {
        if (source.Contains(key) && source[key].AsBoolean() != null)
        {
            if (source[key].AsBoolean().GetValue())
            {
                target.Set(key, new PdfBoolean(true));
            }
        }
    }

    /// <summary>
    /// The early return comes before the mark-info handling, so a source without a structure-root
    /// dictionary contributes nothing at all, not even its flags.
    /// </summary>
    public void MergeResources(INamedNodeCollection source)
    {
        if (!source.Contains(StringTable5.Lookup(-845039235))
            || source[StringTable5.Lookup(-845039235)].AsDictionary() == null)
        {
            return;
        }
        INamedNodeCollection sourceRoot = source[StringTable5.Lookup(-845039235)].AsDictionary();
        if (source.Contains(StringTable5.Lookup(-844167401)))
        {
            if (source[StringTable5.Lookup(-844167401)].AsDictionary() != null)
            {
                INamedNodeCollection sourceMarkInfo = source[StringTable5.Lookup(-844167401)].AsDictionary(), targetMarkInfo = null;
                // Creates the target mark-info dictionary when it is absent or is not a
                // dictionary, so CopyFlag always has a target to write to.
                if (!catalog.Contains(StringTable5.Lookup(-844167401))
                    || catalog[StringTable5.Lookup(-844167401)].AsDictionary() == null)
                {
                    targetMarkInfo = new PdfDictionary(catalog);
                    catalog.Set(StringTable5.Lookup(-844167401), targetMarkInfo);
                }
                else
                {
                    targetMarkInfo = catalog[StringTable5.Lookup(-844167401)].AsDictionary();
                }
                CopyFlag(targetMarkInfo, sourceMarkInfo, StringTable5.Lookup(-844188804));
                CopyFlag(targetMarkInfo, sourceMarkInfo, StringTable5.Lookup(-844306739));
                CopyFlag(targetMarkInfo, sourceMarkInfo, StringTable5.Lookup(-844168941));
            }
        }
        // When the target has no root, the whole source root is copied in and made indirect. The
        // fields are reloaded, and the per-part merges below are skipped.
        if (structTreeRoot == null)
        {
            catalog.Set(StringTable5.Lookup(-845039235), EnsureIndirect(converter.Copy(sourceRoot)));
            LoadStructure();
            return;
        }
        // The leaves are gathered before any merging, so this list holds only the target's own
        // nodes. MergeIdTree later treats them as the existing nodes.
        System.Collections.Generic.List<IFlowNode> list = new System.Collections.Generic.List<IFlowNode>();
        LogicalStructureCopier.CollectLeafNodes(catalog[StringTable5.Lookup(-845039235)].ToFlowNode(), list);
        // The ID tree is merged last because MergeIdTree gathers the leaves again and must see the
        // kids appended by MergeKids.
        MergeRoleMap(sourceRoot);
        MergeParentTree(sourceRoot);
        MergeKids(sourceRoot);
        MergeIdTree(sourceRoot, list);
    }

    /// <summary>
    /// Builds the target tree from the existing ID entry when idTree is set, or creates a new one
    /// otherwise, and writes the result back under the same key. The second leaf scan includes
    /// nodes copied in by MergeKids.
    /// </summary>
    private void MergeIdTree(INamedNodeCollection sourceRoot, System.Collections.Generic.List<IFlowNode> existingNodes)
    {
        if (sourceRoot.Contains(StringTable5.Lookup(-844306886))
            && sourceRoot[StringTable5.Lookup(-844306886)].AsDictionary() != null)
        {
            IFlowNode rootNode = catalog[StringTable5.Lookup(-845039235)].ToFlowNode();
            System.Collections.Generic.List<IFlowNode> list = new System.Collections.Generic.List<IFlowNode>();
            LogicalStructureCopier.CollectLeafNodes(rootNode, list);
            IFieldNode targetTree = ((idTree != null) ? NumberMapBuilder.Build(structTreeRoot, StringTable5.Lookup(-844306886), structTreeRoot) : PdfObjectFactory.CreateTree(structTreeRoot)),
                sourceTree = NumberMapBuilder.Build(sourceRoot, StringTable5.Lookup(-844306886), sourceRoot);
            // Taken from the pre-merge nodes only, so incoming IDs are tested against what the
            // target already used.
            System.Collections.Generic.HashSet<string> usedIds = CollectIds(existingNodes);
            MergeIdNodes(sourceTree, targetTree, existingNodes, list, usedIds);
            structTreeRoot.Set(StringTable5.Lookup(-844306886), targetTree);
        }
    }


    /// <summary>
    /// Reads each node's ID as a text item and falls back to a string item. HashSet accepts null,
    /// so all nodes without an ID add a single null entry.
    /// </summary>
    private System.Collections.Generic.HashSet<string> CollectIds(System.Collections.Generic.List<IFlowNode> nodes)
    {
        System.Collections.Generic.HashSet<string> hashSet = new System.Collections.Generic.HashSet<string>();
        foreach (IFlowNode item in nodes)
        {
            INamedNodeCollection dictionary = item.AsDictionary();
            string text = PdfUtilities.ReadTextItem(dictionary, StringTable5.Lookup(-845035548)) ?? PdfUtilities.ReadStringItem(dictionary, StringTable5.Lookup(-845035548));
            hashSet.Add(text);
        }
        return hashSet;
    }

    /// <summary>
    /// First mirrors the source tree's shape, adding a leaf or a branch for each source child and
    /// recursing into it. Then, for each source entry, every current node is paired with the
    /// entry's key through ResolveId. The pairing goes by ID text, not by the entry's value.
    /// </summary>
    private void MergeIdNodes(
        IFieldNode source,
        IFieldNode target,
        System.Collections.Generic.List<IFlowNode> existingNodes,
        System.Collections.Generic.List<IFlowNode> currentNodes,
        System.Collections.Generic.HashSet<string> usedIds)
    {
        if (source.GetChildren() != null)
        {
            foreach (IFieldNode item in source.GetChildren())
            {
                IFieldNode targetChild = ((!item.IsBranch()) ? target.AddLeaf() : target.AddBranch());
                MergeIdNodes(item, targetChild, existingNodes, currentNodes, usedIds);
            }
        }
        if (source.Values() != null)
        {
            foreach (NamedValue4 entry in source.Values())
            {
                foreach (IFlowNode node in currentNodes)
                {
                    // FindMatchingNode accepts any existing node of equal depth. So every current
                    // node that shares a depth with some pre-merge node is skipped here.
                    if (FindMatchingNode(node, existingNodes) != null)
                    {
                        continue;
                    }
                    string text = ElementFactory.ToText(entry.GetKey(), null);
                    string id = ResolveId(node, text, usedIds);
                    if (id != null)
                    {
                        target.AddEntry(PdfObjectFactory.CreateString(id, target), node);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null unless the node's own ID equals the entry key, ignoring case. An unused ID is
    /// registered and returned unchanged. A used one is replaced by fresh Guid strings until one is
    /// new, and the winner is written back into the node. Example: usedIds holds "sec1" and an
    /// incoming node has "sec1", so the node gets a Guid string.
    /// </summary>
    private static string ResolveId(IFlowNode node, string id, System.Collections.Generic.HashSet<string> usedIds)
    {
        INamedNodeCollection dictionary = node.AsDictionary();
        string nodeId = ElementFactory.ToText(dictionary[StringTable5.Lookup(-845035548)], null);
        if (nodeId == null || !nodeId.Equals(id, System.StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        // Add both checks and registers the ID, so a second incoming node with the same ID in this
        // merge is renamed as well.
        if (!usedIds.Add(id))
        {
            string text;
            do
            {
                text = System.Guid.NewGuid().ToString(StringTable5.Lookup(-844883899));
            }
            while (!usedIds.Add(text));
            dictionary.Set(StringTable5.Lookup(-845035548), PdfObjectFactory.CreateString(text, node));
            id = text;
        }
        return id;
    }

    /// <summary>
    /// A linear scan that returns the first node with the same depth, or null for an empty list or
    /// no match.
    /// </summary>
    private static IFlowNode FindMatchingNode(IFlowNode node, System.Collections.Generic.List<IFlowNode> nodes)
    {
        IFlowNode result = null;
        foreach (IFlowNode item in nodes)
        {
            if (item.GetDepth() == node.GetDepth())
            {
                result = item;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// A missing target role map is replaced by an indirect copy of the source map. Otherwise each
    /// source key overwrites the target key of the same name. If both map the same name, the source
    /// mapping wins.
    /// </summary>
    private void MergeRoleMap(INamedNodeCollection sourceRoot)
    {
        if (sourceRoot.Contains(StringTable5.Lookup(-844108846))
            && sourceRoot[StringTable5.Lookup(-844108846)].AsDictionary() != null)
        {
            INamedNodeCollection sourceRoleMap = sourceRoot[StringTable5.Lookup(-844108846)].AsDictionary();
            if (roleMap == null)
            {
                structTreeRoot.Set(StringTable5.Lookup(-844108846), EnsureIndirect(converter.Copy(sourceRoleMap)));
                LoadStructure();
                return;
            }
            foreach (string item in sourceRoleMap.Keys())
            {
                roleMap.Set(item, converter.Copy(sourceRoleMap[item]));
            }
        }
    }

    /// <summary>
    /// Called by the walker for each source entry. The value is copied into the target before
    /// insertion.
    /// </summary>
    public void Visit(PdfObject key, IFlowNode value, NumberingContext context)
    {
        IFlowNode copy = converter.Copy(value).ToFlowNode();
        AddToParentTree(key, copy, context);
    }


    /// <summary>
    /// An array value is copied and then made indirect, so the numbered tree receives a reference
    /// rather than an inline array.
    /// </summary>
    public void Visit(PdfObject key, IItemList3 value, NumberingContext context)
    {
        PdfObject copy = converter.Copy(value);
        IFlowNode reference = converter.MakeIndirect(copy);
        AddToParentTree(key, reference, context);
    }


    /// <summary>
    /// Inserts the value under the number chosen by the context. When the value is an array whose
    /// first item holds the nested dictionary, the new number is written there under the same key
    /// that RenumberTrailingPages sets on pages.
    /// </summary>
    private static void AddToParentTree(PdfObject key, IFlowNode value, NumberingContext context)
    {
        int number = context.NextNumber(key);
        context.numberedItems.Insert(number, value);
        IItemList3 items = value.AsArray();
        if (items != null && items.Count() > 0)
        {
            INamedNodeCollection first = items[0].AsDictionary();
            if (first != null
                && first.Contains(StringTable5.Lookup(-844306727))
                && first[StringTable5.Lookup(-844306727)].AsDictionary() != null)
            {
                first[StringTable5.Lookup(-844306727)].AsDictionary()
                    .Set(StringTable5.Lookup(-845035576), new PdfNumber(number));
            }
        }
    }

    /// <summary>
    /// The offset is read from the root's next-key entry, which MergeParentTree also writes. The
    /// loop covers the last pageCount pages and treats Pages as 1-based: with 10 pages and
    /// pageCount 3 it visits pages 8, 9 and 10.
    /// </summary>
    internal void RenumberTrailingPages(DraneZo.Document document, int pageCount, DraneZo.Document source)
    {
        int offset = 0;
        if (structTreeRoot != null
            && structTreeRoot.Contains(StringTable5.Lookup(-844169065))
            && structTreeRoot[StringTable5.Lookup(-844169065)].AsNumber() != null)
        {
            offset = structTreeRoot[StringTable5.Lookup(-844169065)].AsNumber().GetInt();
        }
        bool hasStructure = HasStructureTree(source);
        for (int i = document.Pages.Count - pageCount + 1; i <= document.Pages.Count; i++)
        {
            if (!hasStructure)
            {
                pageVisitor.VisitPage(document.Pages[i]);
            }
            if (document.Pages[i].EngineObject.GetPageDictionary().GetStructParents() != null
                && document.Pages[i].EngineObject.GetPageDictionary()
                    .GetStructParents()
                    .AsNumber() != null)
            {
                int structParents = document.Pages[i]
                    .EngineObject.GetPageDictionary()
                    .GetStructParents()
                    .GetInt();
                // An offset of zero, or no entry, leaves the numbers unchanged. Annotations are
                // shifted only on pages whose struct-parents value is numeric.
                if (offset > 0)
                {
                    // For example, a struct-parents value of 2 with an offset of 5 becomes 7.
                    int shifted = structParents + offset;
                    document.Pages[i].EngineObject.AsDictionary()
                        .Set(StringTable5.Lookup(-845035576), new PdfNumber(shifted));
                    ShiftAnnotationParents(document, offset, i);
                }
            }
        }
    }

    /// <summary>
    /// Checks for the same root key that LoadStructure reads from the target.
    /// </summary>
    private static bool HasStructureTree(DraneZo.Document document)
    {
        return document.coreDocument.GetCatalog()
            .GetEntries()
            .Contains(StringTable5.Lookup(-845039235));
    }

    /// <summary>
    /// Shifts only annotations whose engine dictionary contains the checked key. Each one is
    /// shifted by the same offset as its page.
    /// </summary>
    private static void ShiftAnnotationParents(DraneZo.Document document, int offset, int pageNumber)
    {
        foreach (DraneZo.Annotations.Annotation item in document.Pages[pageNumber].Annotations)
        {
            if (!item.GetEngineDictionary().Contains(StringTable5.Lookup(-844188207)))
            {
                continue;
            }
            item.SetStructParent(item.GetStructParent() + offset);
        }
    }

    /// <summary>
    /// A source with no tree is ignored, and a target with none receives an indirect copy.
    /// Otherwise the source is walked with this object as visitor, starting from the stored next
    /// key, and the final counter is stored back. Example: with next key 4 and source keys 0, 1 and
    /// 2, the copies land at 4, 5 and 6, and 7 is stored.
    /// </summary>
    private void MergeParentTree(INamedNodeCollection sourceRoot)
    {
        if (!sourceRoot.Contains(StringTable5.Lookup(-844310167))
            || sourceRoot[StringTable5.Lookup(-844310167)].AsDictionary() == null)
        {
            return;
        }
        INamedNodeCollection sourceTree = sourceRoot[StringTable5.Lookup(-844310167)].AsDictionary();
        if (parentTree == null)
        {
            structTreeRoot.Set(StringTable5.Lookup(-844310167), EnsureIndirect(converter.Copy(sourceTree)));
            LoadStructure();
            return;
        }
        FilterTreeWalker sourceWalker = new FilterTreeWalker(sourceTree), targetWalker = new FilterTreeWalker(parentTree);
        int nextKey = 0;
        if (structTreeRoot.Contains(StringTable5.Lookup(-844169065))
            && structTreeRoot[StringTable5.Lookup(-844169065)].AsNumber() != null)
        {
            nextKey = structTreeRoot[StringTable5.Lookup(-844169065)].AsNumber().GetInt();
        }
        NumberingContext context = new NumberingContext(nextKey, targetWalker);
        sourceWalker.Walk(this, context);
        structTreeRoot.Set(StringTable5.Lookup(-844169065), new PdfNumber(context.GetCurrentNumber()));
    }

    /// <summary>
    /// If the target has no kids entry, the source kids are copied directly and re-parented to the
    /// root. Otherwise both lists are resolved through GetKidsArray, which descends into a single
    /// document element. The source copies are appended to the target list, and the kids of the
    /// resulting parent are re-parented.
    /// </summary>
    private void MergeKids(INamedNodeCollection sourceRoot)
    {
        if (sourceRoot.Contains(StringTable5.Lookup(-844882003)))
        {
            if (structTreeRoot.Contains(StringTable5.Lookup(-844882003)))
            {
                INamedNodeCollection targetRoleMap = null;
                if (structTreeRoot.Contains(StringTable5.Lookup(-844108846)))
                {
                    targetRoleMap = structTreeRoot[StringTable5.Lookup(-844108846)].AsDictionary();
                }
                INamedNodeCollection sourceRoleMap = null;
                if (sourceRoot.Contains(StringTable5.Lookup(-844108846)))
                {
                    sourceRoleMap = sourceRoot[StringTable5.Lookup(-844108846)].AsDictionary();
                }
                IItemList3 targetKids = GetKidsArray(structTreeRoot, targetRoleMap, catalog);
                // GetKidsArray can rewrite the kids entry in place, and that applies to the source
                // root here too.
                foreach (PdfObject item in GetKidsArray(sourceRoot, sourceRoleMap, sourceRoot.GetOwner()))
                {
                    targetKids.Append(converter.Copy(item));
                }

                {
                    IItemList3 kids = structTreeRoot[StringTable5.Lookup(-844882003)].AsArray();
                    IFlowNode parent;
                    // The parent is the document element when it is the root's only kid; in every
                    // other case it is the root owner. This matches where GetKidsArray appended
                    // the copies.
                    if (kids.Count() == 1)
                    {
                        IFlowNode documentElement = FindDocumentElement(kids, targetRoleMap);
                        parent = ((documentElement != null) ? documentElement : structTreeRoot.GetOwner());
                    }
                    else
                    {
                        parent = structTreeRoot.GetOwner();
                    }
                    SetParent(parent.AsDictionary()[StringTable5.Lookup(-844882003)].AsArray(), parent);
                    return;
                }
            }
            structTreeRoot.Set(StringTable5.Lookup(-844882003), converter.Copy(sourceRoot[StringTable5.Lookup(-844882003)]));
            SetParent(structTreeRoot[StringTable5.Lookup(-844882003)].AsArray(), structTreeRoot.GetOwner());
        }
    }

    /// <summary>
    /// Accepts either a single kid dictionary or an array of them. The parent entry is written only
    /// when it differs from the current one.
    /// </summary>
    private static void SetParent(PdfObject kids, IFlowNode parent)
    {
        if (kids.IsDictionary())
        {
            INamedNodeCollection dictionary = kids.AsDictionary();
            if (!parent.Equals(dictionary[StringTable5.Lookup(-844735391)]))
            {
                dictionary.Set(StringTable5.Lookup(-844735391), parent);
            }
            return;
        }
        if (kids.IsArray())
        {
            foreach (PdfObject item in kids.AsArray())
            {
                INamedNodeCollection itemDictionary = item.AsDictionary();
                if (!parent.Equals(itemDictionary[StringTable5.Lookup(-844735391)]))
                {
                    itemDictionary.Set(StringTable5.Lookup(-844735391), parent);
                }
            }
        }
    }

    /// <summary>
    /// A kids entry that is not an array is wrapped into a new indirect array. At depth 0, a single
    /// kid accepted by FindDocumentElement is replaced by its own kids; the depth check limits this
    /// to one level. A document element without kids is removed instead. Example: kids
    /// [Document{kids:[P1,P2]}] yields [P1,P2].
    /// </summary>
    private static IItemList3 GetKidsArray(INamedNodeCollection node, INamedNodeCollection roleMapping, INodeContainer owner, int depth = 0)
    {
        IItemList3 kids;
        if (node[StringTable5.Lookup(-844882003)].AsArray() == null)
        {
            kids = new PdfArray2(owner);
            kids.Append(node[StringTable5.Lookup(-844882003)]);
            node.Set(StringTable5.Lookup(-844882003),
                new IPropertyOwner(owner, owner.GetStyle().AllocateObjectNumber(), 0, kids));
        }
        else
        {
            kids = node[StringTable5.Lookup(-844882003)].AsArray();
        }
        if (kids.Count() != 1 || depth > 0)
        {
            return kids;
        }
        IFlowNode documentElement = FindDocumentElement(kids, roleMapping);
        if (documentElement == null)
        {
            return kids;
        }
        INamedNodeCollection dictionary = documentElement.AsDictionary();
        if (dictionary.Contains(StringTable5.Lookup(-844882003)))
        {
            kids = GetKidsArray(dictionary, roleMapping, owner, depth + 1);
        }
        else
        {
            // Leaves an empty list, so the appended source kids take the element's place at the
            // top level.
            kids.RemoveAt(0);
        }
        return kids;
    }

    /// <summary>
    /// Looks only at the first kid. Its type name, mapped through the role map when present, must
    /// equal the document-element name; otherwise the method returns null.
    /// </summary>
    private static IFlowNode FindDocumentElement(IItemList3 kids, INamedNodeCollection roleMapping)
    {
        PdfObject first = kids[0];
        INamedNodeCollection dictionary = first.AsDictionary();
        if (dictionary == null || !dictionary.Contains(StringTable5.Lookup(-844883875)))
        {
            return null;
        }
        string text = dictionary[StringTable5.Lookup(-844883875)].ToString();
        if (!string.IsNullOrEmpty(text) && roleMapping != null && roleMapping.Contains(text))
        {
            text = roleMapping[text].ToString();
        }
        if (!(text == StringTable5.Lookup(-845006570)))
        {
            return null;
        }
        return first.ToFlowNode();
    }

    /// <summary>
    /// Tracks the starting offset, a running counter and the walker that receives the numbered
    /// items.
    /// </summary>
    internal sealed class NumberingContext
    {
        internal readonly FilterTreeWalker numberedItems;

        private readonly int offset;

        private int currentNumber;

        internal NumberingContext(int startNumber, FilterTreeWalker items)
        {
            offset = startNumber;
            SetCurrentNumber(startNumber);
            numberedItems = items;
        }

        internal int GetCurrentNumber()
        {
            return currentNumber;
        }

        private void SetCurrentNumber(int value)
        {
            currentNumber = value;
        }

        /// <summary>
        /// A numeric key gives key plus offset, and the counter moves to one past that result. Any
        /// other key takes the counter and then advances it. Example: start 10 and key 3 give 13
        /// with the counter at 14; a following non-numeric key gives 14. The counter follows the
        /// last numeric key, not the largest one.
        /// </summary>
        internal int NextNumber(PdfObject key)
        {
            INumericValue number = key.AsNumber();
            if (number != null)
            {
                int result = number.GetInt() + offset;
                SetCurrentNumber(result + 1);
                return result;
            }
            int current = GetCurrentNumber();
            int next = GetCurrentNumber();
            SetCurrentNumber(next + 1);
            return current;
        }
    }
}
