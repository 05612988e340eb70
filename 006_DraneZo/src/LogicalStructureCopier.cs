/*
 * Copies the logical structure of one document into another after pages have been merged, either
 * as whole pages or as one page placed into a form object. The entry points read the source
 * structure root and make sure the target has one through EnsureStructureRoot. They then build
 * nodeMap, a dictionary keyed by each source node's GetDepth() value, in which the source root's
 * direct children map to a single group element and source pages map to target pages. Page and
 * annotation entries of the source parent tree are cloned up their ancestor chains and registered
 * in the target parent-tree leaf under consecutive keys taken from the target's next-key entry.
 * The rest of the tree is then linked in by walking the source kids through nodeMap, after which
 * root entries, a catalog flag dictionary and a pruned name tree are added.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

internal static class LogicalStructureCopier
{
    /// <summary>
    /// Returned by GetAncestorChain when the walk cannot reach a mapped node, so
    /// CloneElementChain's loop runs zero times and it returns null.
    /// </summary>
    private static readonly IFlowNode[] EmptyNodes = new IFlowNode[0];

    /// <summary>
    /// Assumes the copied pages were already appended, so they are the last sourcePages.Length
    /// pages of target, counted 1-based.
    /// </summary>
    internal static void MergePages(DraneZo.Document source, DraneZo.Document target, int[] sourcePages)
    {
        // Example: a target of 10 pages and 3 source pages gives 10 - 3 + 1 = 8, so targetPages
        // becomes 8, 9, 10.
        int firstTargetPage = (target.Pages.Count - sourcePages.Length) + 1;
        int[] targetPages = new int[sourcePages.Length];

        for (int index = 0; index < targetPages.Length; index++)
        {
            targetPages[index] = index + firstTargetPage;
        }

        MergePages(source, sourcePages, target, targetPages);
    }

    /// <summary>
    /// Does nothing unless the source has a structure root holding both the parent-tree entry and
    /// the kids entry. The steps run in a fixed order: map pages, copy each page's parent-tree
    /// entry, link the remaining kids under the group, store the new next key, then copy root
    /// entries and the name tree.
    /// </summary>
    private static void MergePages(DraneZo.Document source, int[] sourcePages, DraneZo.Document target, int[] targetPages)
    {
        if (source.coreDocument.GetContainer().GetStructureRoot() == null)
        {
            return;
        }

        INamedNodeCollection sourceRoot = source.coreDocument.GetContainer().GetStructureRoot().AsNamedCollection();

        // This return comes before EnsureStructureRoot, so a source without these entries leaves
        // the target unchanged.
        if (!sourceRoot.Contains(StringTable5.Lookup(-844310167)) || !sourceRoot.Contains(StringTable5.Lookup(-844882003)))
        {
            return;
        }

        // Must run before the target root is read, because the next lines index its parent-tree
        // and next-key entries and need a kids list to hold the group.
        EnsureStructureRoot(target);
        INamedNodeCollection targetRoot = target.coreDocument.GetContainer().GetStructureRoot().AsNamedCollection();
        // Flattens the source parent tree into a map from integer keys to objects, used to resolve
        // page and annotation keys.
        ResourceMap<int, PdfObject> parentTree = NumberMapBuilder.Build(sourceRoot[StringTable5.Lookup(-844310167)], null);
        IFieldNode parentTreeLeaf = GetParentTreeLeaf(targetRoot);
        // Keys given out during the copy start at this value; the advanced value is written back
        // after all pages.
        int nextKey = targetRoot[StringTable5.Lookup(-844169065)].AsNumber().GetInt();
        IFlowNode group = FindOrCreateGroupElement(target.coreDocument.GetContainer().GetStructureRoot(), target.coreDocument.GetContainer());
        // Every direct child of the source root maps to the one group, so their kids are later
        // merged into that group instead of being copied one by one.
        Dictionary<int, IFlowNode> nodeMap = MapRootChildren(source.coreDocument.GetContainer().GetStructureRoot(), group);

        // Both loops stop at the shorter array. Dictionary.Add throws if the same source page
        // appears twice, because its GetDepth() key would repeat.
        for (int index = 0; index < sourcePages.Length && index < targetPages.Length; index++)
        {
            DraneZo.Page sourcePage = source.Pages[sourcePages[index]];
            DraneZo.Page targetPage = target.Pages[targetPages[index]];
            nodeMap.Add(sourcePage.pageObject.GetDepth(), (IFlowNode)targetPage.pageObject);
        }

        // All pages are mapped in the first loop before any page's structure is copied. nextKey is
        // threaded through, and each call returns the first unused key.
        for (int index = 0; index < sourcePages.Length && index < targetPages.Length; index++)
        {
            DraneZo.Page sourcePage = source.Pages[sourcePages[index]];
            DraneZo.Page targetPage = target.Pages[targetPages[index]];
            nextKey = CopyPageStructure(sourcePage, targetPage, parentTree, parentTreeLeaf, nextKey, nodeMap);
        }

        IFlowNode sourceStructureRoot = source.coreDocument.GetContainer().GetStructureRoot();
        IFlowNode targetStructureRoot = target.coreDocument.GetContainer().GetStructureRoot();
        INodeContainer container = target.coreDocument.GetContainer();
        // Runs after the page loop, so the clones that CloneElementChain added to nodeMap are
        // reused rather than built a second time.
        CopyChildren(nodeMap, sourceStructureRoot, targetStructureRoot, container, target.GetResourceOptimizer());
        targetRoot.Add(StringTable5.Lookup(-844169065), (PdfObject)PdfObjectFactory.CreateNumber(nextKey));
        CopyRootEntries(target, sourceRoot, targetRoot);

        if (sourceRoot.Contains(StringTable5.Lookup(-844306886)))
        {
            // Runs last because CopyNameTree collects named elements from the target tree, which
            // holds all copied elements only at this point.
            CopyNameTree(source.coreDocument.GetContainer().GetStructureRoot(), target.coreDocument.GetContainer().GetStructureRoot(), target.coreDocument.GetContainer());
        }
    }

    /// <summary>
    /// Depth-first, parent-before-kids walk that adds every node whose text entry is non-empty. The
    /// kids entry may be a list or a single node. Objects that are not dictionaries end the walk,
    /// and list items that are not nodes are skipped.
    /// </summary>
    internal static void CollectLeafNodes(IFlowNode node, List<IFlowNode> result)
    {
        INamedNodeCollection entries = node.AsNamedCollection();

        if (entries == null)
        {
            return;
        }

        if (entries.Contains(StringTable5.Lookup(-845035548)))
        {
            // The entry is read as a text item first, and as a string item when that read gives
            // null.
            if (!string.IsNullOrEmpty(PdfUtilities.ReadTextItem(entries, StringTable5.Lookup(-845035548)) ?? PdfUtilities.ReadStringItem(entries, StringTable5.Lookup(-845035548))))
            {
                result.Add(node);
            }
        }

        if (entries.Contains(StringTable5.Lookup(-844882003)))
        {
            if (entries[StringTable5.Lookup(-844882003)].AsItemList() != null)
            {
                foreach (PdfObject kid in entries[StringTable5.Lookup(-844882003)].AsItemList())
                {
                    IFlowNode child = kid.AsFlowNode();

                    if (child == null)
                    {
                        continue;
                    }

                    CollectLeafNodes(child, result);
                }
            }
            else if (entries[StringTable5.Lookup(-844882003)].AsFlowNode() != null)
            {
                CollectLeafNodes(entries[StringTable5.Lookup(-844882003)].AsFlowNode(), result);
            }
        }
    }

    /// <summary>
    /// Rebuilds the target's name tree so it keeps only names that match elements present in the
    /// target tree. The elements list is consumed as matches are found.
    /// </summary>
    private static void CopyNameTree(IFlowNode sourceRoot, IFlowNode targetRoot, INodeContainer container)
    {
        List<IFlowNode> elements = new List<IFlowNode>();
        CollectLeafNodes(targetRoot, elements);

        // With no named elements, the target root's existing name-tree entry is left untouched.
        if (elements.Count == 0)
        {
            return;
        }

        string[] limits;
        INamedNodeCollection tree = PdfObjectFactory.CreateDictionary(container, default(bool?));
        INamedNodeCollection sourceEntries = sourceRoot.AsNamedCollection();

        if (sourceEntries.Contains(StringTable5.Lookup(-844306886)))
        {
            INamedNodeCollection sourceTree = sourceEntries[StringTable5.Lookup(-844306886)].AsNamedCollection();
            // An empty string marks a bound as unset; CopyNameTreeNode widens the bounds as names
            // are copied.
            limits = new string[2];
            limits[0] = string.Empty;
            limits[1] = string.Empty;
            CopyNameTreeNode(sourceTree, tree, elements, limits);
        }

        // Replaces whatever name-tree entry the target root had with the newly built one.
        targetRoot.AsNamedCollection().Set(StringTable5.Lookup(-844306886), (PdfObject)tree);
    }

    /// <summary>
    /// Copies one name-tree node into target in three steps: child nodes through CopyKids, this
    /// node's own names through CopyNames, then its limits. The limits array is shared with the
    /// caller and is widened in place.
    /// </summary>
    private static void CopyNameTreeNode(INamedNodeCollection source, INamedNodeCollection target, List<IFlowNode> elements, string[] limits)
    {
        // Once every element has been matched, nothing else can be copied, so the rest of the tree
        // is skipped.
        if (elements.Count == 0)
        {
            return;
        }

        if (source.Contains(StringTable5.Lookup(-845035597)))
        {
            IItemList3 sourceKids = source[StringTable5.Lookup(-845035597)].AsItemList();

            if (sourceKids != null)
            {
                // CopyKids recurses back into this method and keeps only subtrees that matched at
                // least one element.
                IItemList3 targetKids = CopyKids(sourceKids, elements, limits, (INodeContainer)target);

                if (targetKids.Count() > 0)
                {
                    target.Add(StringTable5.Lookup(-845035597), (PdfObject)targetKids);
                }
            }
        }

        // Without a names entry, nodeLimits is the same array as the caller's limits, so the
        // limits written below are the running bounds widened by the subtrees just copied.
        string[] nodeLimits = limits;

        if (source.Contains(StringTable5.Lookup(-845039371)))
        {
            // A node with names gets its own bounds, built from the names it actually keeps.
            nodeLimits = new string[2];
            nodeLimits[0] = string.Empty;
            nodeLimits[1] = string.Empty;
            IItemList3 sourceNames = source[StringTable5.Lookup(-845039371)].AsItemList();

            if (sourceNames != null)
            {
                IItemList3 targetNames = CopyNames(sourceNames, (INodeContainer)target, elements, nodeLimits);

                if (targetNames.Count() > 0)
                {
                    target.Add(StringTable5.Lookup(-845039371), (PdfObject)targetNames);
                }
            }

            // Widens the caller's bounds with culture-sensitive string.CompareTo. Example:
            // nodeLimits ["b","d"] and limits ["c","e"] make limits ["b","e"].
            if (!string.IsNullOrEmpty(nodeLimits[0]) && (string.IsNullOrEmpty(limits[0]) || nodeLimits[0].CompareTo(limits[0]) < 0))
            {
                limits[0] = nodeLimits[0];
            }

            if (!string.IsNullOrEmpty(nodeLimits[1]) && (string.IsNullOrEmpty(limits[1]) || nodeLimits[1].CompareTo(limits[1]) > 0))
            {
                limits[1] = nodeLimits[1];
            }
        }

        // A limits entry is written only when the source node had one and both bounds are known,
        // so a node that kept no names gets none.
        if (source.Contains(StringTable5.Lookup(-844171846)) && !string.IsNullOrEmpty(nodeLimits[0]) && !string.IsNullOrEmpty(nodeLimits[1]))
        {
            IItemList3 limitList = PdfObjectFactory.CreateItemList((INodeContainer)target);
            limitList.Append((PdfObject)PdfObjectFactory.CreateString(nodeLimits[0], (INodeContainer)target));
            limitList.Append((PdfObject)PdfObjectFactory.CreateString(nodeLimits[1], (INodeContainer)target));
            target.Add(StringTable5.Lookup(-844171846), (PdfObject)limitList);
        }
    }

    /// <summary>
    /// Walks the source names array, treating each item that is not a node as the pending name.
    /// When a node item follows, it looks up a target element with that name. Only matched pairs
    /// are emitted.
    /// </summary>
    private static IItemList3 CopyNames(IItemList3 names, INodeContainer container, List<IFlowNode> elements, string[] limits)
    {
        string name;
        IItemList3 result = PdfObjectFactory.CreateItemList(container);
        name = string.Empty;

        foreach (PdfObject item in names)
        {
            if (item.AsFlowNode() != null)
            {
                IFlowNode element = FindNodeByName(elements, name);

                if (element != null)
                {
                    // The bounds grow only with names that are kept, so dropped names do not widen
                    // the limits.
                    UpdateLimits(limits, name);
                    result.Append((PdfObject)PdfObjectFactory.CreateString(name, container));
                    // The target element is stored in place of the source value, so the tree
                    // points into the copied structure.
                    result.Append((PdfObject)element);
                    // Removal stops the element from being matched twice, and CopyKids detects
                    // progress by the drop in elements.Count.
                    elements.Remove(element);
                    name = string.Empty;
                }
            }
            else
            {
                name = ElementFactory.GetText(item, null);
            }
        }

        return result;
    }

    /// <summary>
    /// Widens [lower, upper] to include name, treating an empty bound as unset. Example: ["",""]
    /// with "m" becomes ["m","m"], and then "c" gives ["c","m"].
    /// </summary>
    private static void UpdateLimits(string[] limits, string name)
    {
        string lower = limits[0];
        string upper = limits[1];

        if (string.IsNullOrEmpty(lower) || lower.CompareTo(name) > 0)
        {
            limits[0] = name;
        }

        if (string.IsNullOrEmpty(upper) || upper.CompareTo(name) < 0)
        {
            limits[1] = name;
        }
    }

    /// <summary>
    /// Copies each dictionary kid into a fresh dictionary and drops kids whose subtree matched
    /// nothing. Kids that were indirect nodes become new indirect objects, and direct kids stay
    /// direct.
    /// </summary>
    private static IItemList3 CopyKids(IItemList3 kids, List<IFlowNode> elements, string[] limits, INodeContainer container)
    {
        IItemList3 result = PdfObjectFactory.CreateItemList(container);

        foreach (PdfObject kid in kids)
        {
            INamedNodeCollection kidEntries = kid.AsNamedCollection();

            if (kidEntries == null)
            {
                continue;
            }

            INamedNodeCollection copy = PdfObjectFactory.CreateDictionary(container, default(bool?));
            IFlowNode kidNode = kid.AsFlowNode();
            // The count before recursion tells whether this subtree consumed any element.
            int remaining = elements.Count;
            CopyNameTreeNode(kidEntries, copy, elements, limits);

            if (remaining == elements.Count)
            {
                continue;
            }

            if (kidNode != null)
            {
                // The copy gets a newly allocated object number with generation 0.
                IFlowNode copyNode = PdfObjectFactory.CreateFlowNode(container, container.GetStyle().AllocateObjectNumber(), 0, (PdfObject)copy);
                result.Append((PdfObject)copyNode);
            }
            else
            {
                result.Append((PdfObject)copy);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first element whose text entry equals name by ordinal, case-insensitive
    /// comparison, or null when none matches.
    /// </summary>
    internal static IFlowNode FindNodeByName(List<IFlowNode> elements, string name)
    {
        foreach (IFlowNode element in elements)
        {
            INamedNodeCollection entries = element.AsNamedCollection();

            if (entries == null || !ElementFactory.GetText(entries[StringTable5.Lookup(-845035548)], null).Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            return element;
        }

        return null;
    }

    /// <summary>
    /// Same preconditions and key handling as MergePages, but for one page whose content sits in
    /// form. The parent-tree entry is registered for the form, and no name tree is copied here.
    /// </summary>
    internal static void MergePageIntoForm(Page sourcePage, Page targetPage, XForm form)
    {
        INamedNodeCollection sourceRoot, targetRoot;
        Document target;
        int nextKey;
        Document source = sourcePage.ownerDocument;
        target = targetPage.ownerDocument;

        if (source.coreDocument.GetContainer().GetStructureRoot() == null)
        {
            return;
        }

        sourceRoot = source.coreDocument.GetContainer().GetStructureRoot().AsNamedCollection();

        if (!sourceRoot.Contains(StringTable5.Lookup(-844310167)) || !sourceRoot.Contains(StringTable5.Lookup(-844882003)))
        {
            return;
        }

        EnsureStructureRoot(target);
        ResourceMap<int, PdfObject> parentTree = NumberMapBuilder.Build(sourceRoot[StringTable5.Lookup(-844310167)], null);
        targetRoot = target.coreDocument.GetContainer().GetStructureRoot().AsNamedCollection();
        IFieldNode parentTreeLeaf = GetParentTreeLeaf(targetRoot);
        nextKey = targetRoot[StringTable5.Lookup(-844169065)].AsNumber().GetInt();
        // nextKey comes back advanced by one, for the form's own key.
        nextKey = CopyPageStructureIntoForm(sourcePage, targetPage, form, parentTree, parentTreeLeaf, nextKey);
        targetRoot.Add(StringTable5.Lookup(-844169065), (PdfObject)PdfObjectFactory.CreateNumber(nextKey));

        CopyRootEntries(target, sourceRoot, targetRoot);
    }

    /// <summary>
    /// Adds each source root entry the target root lacks, copied through the target's resource
    /// optimizer. The kids, parent-tree, next-key and name-tree entries are skipped because the
    /// callers handle them. The catalog then gets a flag dictionary if it has none.
    /// </summary>
    private static void CopyRootEntries(Document target, INamedNodeCollection sourceRoot, INamedNodeCollection targetRoot)
    {
        foreach (string key in sourceRoot.Keys())
        {
            if (key == StringTable5.Lookup(-844882003))
            {
                continue;
            }

            // Entries already in the target root win over the source.
            if (!(key == StringTable5.Lookup(-844310167)) && !(key == StringTable5.Lookup(-844169065)) && !(key == StringTable5.Lookup(-844306886)) && !targetRoot.Contains(key))
            {
                targetRoot.Add(key, target.GetResourceOptimizer().Copy(sourceRoot[key]));
            }
        }

        INamedNodeCollection catalog = target.coreDocument.GetContainer().AsNamedCollection();

        // An existing flag dictionary is left as is, so a value set there earlier is not
        // overwritten.
        if (!catalog.Contains(StringTable5.Lookup(-844167401)))
        {
            INamedNodeCollection flags = PdfObjectFactory.CreateDictionary((INodeContainer)target.coreDocument.GetContainer(), default(bool?));
            flags.Add(StringTable5.Lookup(-844188804), (PdfObject)PdfObjectFactory.CreateBoolean(true));
            catalog.Add(StringTable5.Lookup(-844167401), (PdfObject)flags);
        }
    }

    /// <summary>
    /// Registers the page's cloned parent-tree entry under nextKey and writes that key onto the
    /// target page. Each mapped annotation then gets the next key. Example: nextKey 5 and two
    /// mapped annotations give the page 5, the annotations 6 and 7, and a return value of 8.
    /// </summary>
    private static int CopyPageStructure(Page sourcePage, Page targetPage, ResourceMap<int, PdfObject> parentTree, IFieldNode parentTreeLeaf, int nextKey, Dictionary<int, IFlowNode> nodeMap)
    {
        INumericValue annotationKey;
        INodeContainer container = targetPage.ownerDocument.coreDocument.GetContainer();
        IItemList3 entry = BuildParentTreeEntry(sourcePage, targetPage, parentTree, nodeMap);
        // RegisterParentTreeEntry returns the key it was given, so the increment below is what
        // advances it.
        nextKey = RegisterParentTreeEntry(parentTreeLeaf, nextKey, container, entry);
        INumericValue pageKey = PdfObjectFactory.CreateNumber(nextKey);
        targetPage.pageObject.AsNamedCollection().Set(StringTable5.Lookup(-845035576), (PdfObject)pageKey);
        nextKey++;

        // One key per distinct cloned element; MapAnnotations already keeps only the first
        // annotation for each clone.
        foreach (KeyValuePair<IFlowNode, Annotation> pair in MapAnnotations(sourcePage, targetPage, parentTree, nodeMap))
        {
            annotationKey = PdfObjectFactory.CreateNumber(nextKey++);
            pair.Value.SetStructParent(annotationKey.GetInt());
            parentTreeLeaf.Put(annotationKey, pair.Key);
        }

        return nextKey;
    }

    /// <summary>
    /// Builds a fresh nodeMap for this page, registers the parent-tree entry with its key stored on
    /// form.formObject, links the remaining kids, and then rewrites the entry's numeric kids into
    /// references that point at the form.
    /// </summary>
    private static int CopyPageStructureIntoForm(Page sourcePage, Page targetPage, XForm form, ResourceMap<int, PdfObject> parentTree, IFieldNode parentTreeLeaf, int nextKey)
    {
        INodeContainer container = targetPage.ownerDocument.coreDocument.GetContainer();
        Dictionary<int, IFlowNode> nodeMap;
        IFlowNode sourceStructureRoot = sourcePage.ownerDocument.coreDocument.GetContainer().GetStructureRoot();
        IFlowNode targetStructureRoot = targetPage.ownerDocument.coreDocument.GetContainer().GetStructureRoot();
        IItemList3 entry;
        IFlowNode group = FindOrCreateGroupElement(targetStructureRoot, container);
        nodeMap = MapRootChildren(sourceStructureRoot, group);
        nodeMap.Add(sourcePage.pageObject.GetDepth(), (IFlowNode)targetPage.pageObject);
        entry = BuildParentTreeEntry(sourcePage, targetPage, parentTree, nodeMap);
        nextKey = RegisterParentTreeEntry(parentTreeLeaf, nextKey, container, entry);
        INumericValue formKey = PdfObjectFactory.CreateNumber(nextKey);
        form.formObject.AsNamedCollection().Set(StringTable5.Lookup(-845035576), (PdfObject)formKey);
        nextKey++;
        CopyChildren(nodeMap, sourceStructureRoot, targetStructureRoot, container, targetPage.ownerDocument.GetResourceOptimizer());
        ReplaceFormContent(targetPage, form, container, entry);

        return nextKey;
    }

    /// <summary>
    /// For each element in entries, replaces numeric kids with reference dictionaries naming the
    /// form and the page. Once a replacement is made, the element's own page entry is removed,
    /// because each reference now carries the page.
    /// </summary>
    private static void ReplaceFormContent(Page page, XForm form, INodeContainer container, IItemList3 entries)
    {
        foreach (PdfObject item in entries)
        {
            INamedNodeCollection element = item.AsNamedCollection();

            if (element == null)
            {
                continue;
            }

            if (element.Contains(StringTable5.Lookup(-844882003)))
            {
                PdfObject replacement = CreateObjectReference(page, form, container, element[StringTable5.Lookup(-844882003)]);

                // A single number is tried first; otherwise the kids are treated as a list, and
                // null comes back for anything else.
                if (replacement == null)
                {
                    replacement = CreateObjectReferences(page, form, container, element[StringTable5.Lookup(-844882003)]);
                }

                if (replacement != null)
                {
                    element.Set(StringTable5.Lookup(-844882003), replacement);
                    element.Remove(StringTable5.Lookup(-844306727));
                }
            }
        }
    }

    /// <summary>
    /// Returns null when content is not a list. Otherwise it returns a new list in which numbers
    /// become references and all other items are kept unchanged.
    /// </summary>
    private static PdfObject CreateObjectReferences(Page page, XForm form, INodeContainer container, PdfObject content)
    {
        if (content.AsItemList() == null)
        {
            return null;
        }

        IItemList3 result = PdfObjectFactory.CreateItemList(container);

        foreach (PdfObject item in content.AsItemList())
        {
            PdfObject reference = CreateObjectReference(page, form, container, item);

            if (reference != null)
            {
                result.Append(reference);
            }
            else
            {
                result.Append(item);
            }
        }

        return result;
    }

    /// <summary>
    /// Wraps a numeric kid in a dictionary holding the number, the form object, the page object and
    /// a type name; non-numbers give null.
    /// </summary>
    private static PdfObject CreateObjectReference(Page page, XForm form, INodeContainer container, PdfObject content)
    {
        if (content.AsNumber() == null)
        {
            return null;
        }

        INumericValue contentId = content.AsNumber();
        INamedNodeCollection reference = PdfObjectFactory.CreateDictionary(container, default(bool?));
        reference.Add(StringTable5.Lookup(-844124959), (PdfObject)contentId);
        reference.Add(StringTable5.Lookup(-844306720), (PdfObject)form.formObject);
        reference.Add(StringTable5.Lookup(-844306727), (PdfObject)page.pageObject);
        reference.Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844306698)));

        return reference;
    }

    /// <summary>
    /// Searches the leaf for a value stored under key. If that value is a list, the entry's items
    /// are appended to it; otherwise the entry is stored under key as a new indirect object. The
    /// key itself is returned unchanged.
    /// </summary>
    private static int RegisterParentTreeEntry(IFieldNode leaf, int key, INodeContainer container, IItemList3 entry)
    {
        PdfObject existing = null;

        foreach (NamedValue4 pair in leaf.Values())
        {
            if (pair.GetKey().AsNumber() != null && pair.GetKey().AsNumber().GetInt() == key)
            {
                existing = pair.GetValue();
                break;
            }
        }

        if (existing != null && existing.AsItemList() != null)
        {
            IItemList3 existingList = existing.AsItemList();

            foreach (PdfObject item in entry)
            {
                existingList.Append(item);
            }
        }
        else
        {
            INumericValue number = PdfObjectFactory.CreateNumber(key);
            leaf.Put(number, PdfObjectFactory.CreateFlowNode(container, container.GetStyle().AllocateObjectNumber(), 0, (PdfObject)entry));
        }

        return key;
    }

    /// <summary>
    /// Maps the GetDepth() value of each direct kid of the source root to group, whether the kids
    /// entry is a list or a single node. Dictionary.Add throws if two kids share that value.
    /// </summary>
    private static Dictionary<int, IFlowNode> MapRootChildren(IFlowNode sourceRoot, IFlowNode group)
    {
        Dictionary<int, IFlowNode> map = new Dictionary<int, IFlowNode>();
        INamedNodeCollection entries = sourceRoot.AsNamedCollection();

        if (entries[StringTable5.Lookup(-844882003)].AsItemList() != null)
        {
            foreach (PdfObject kid in entries[StringTable5.Lookup(-844882003)].AsItemList())
            {
                map.Add(kid.AsFlowNode().GetDepth(), group);
            }
        }
        else
        {
            IFlowNode child = entries[StringTable5.Lookup(-844882003)].AsFlowNode();

            if (child != null)
            {
                map.Add(child.GetDepth(), group);
            }
        }

        return map;
    }

    /// <summary>
    /// Picks the parent-tree node that receives new entries: the root node itself when it has no
    /// children, its only child when it has one, and otherwise its last child. Only one level is
    /// descended.
    /// </summary>
    private static IFieldNode GetParentTreeLeaf(INamedNodeCollection root)
    {
        IFieldNode node = PdfObjectFactory.CreateFieldNode(root[StringTable5.Lookup(-844310167)].AsFlowNode());

        if (node.GetChildren() == null)
        {
            return node;
        }

        if (node.GetChildren().Length == 1)
        {
            node = node.GetChildren()[0];
        }
        else
        {
            node = node.GetLastChild();
        }

        return node;
    }

    /// <summary>
    /// Pairs source and target annotations by 1-based position and skips source positions past the
    /// target's count. A pair is kept only when the source dictionary has the checked entry and its
    /// struct-parent key resolves to a single node in parentTree.
    /// </summary>
    private static IDictionary<IFlowNode, Annotation> MapAnnotations(Page sourcePage, Page targetPage, ResourceMap<int, PdfObject> parentTree, Dictionary<int, IFlowNode> nodeMap)
    {
        int index;
        Dictionary<IFlowNode, Annotation> result = new Dictionary<IFlowNode, Annotation>();

        for (index = 1; index <= sourcePage.Annotations.Count; index++)
        {
            if (index > targetPage.Annotations.Count)
            {
                continue;
            }

            Annotation sourceAnnotation;
            IFlowNode element, clone;
            Annotation targetAnnotation = targetPage.Annotations[index];
            sourceAnnotation = sourcePage.Annotations[index];

            if (!sourceAnnotation.GetDictionary().Contains(StringTable5.Lookup(-844188207)))
            {
                continue;
            }

            int structParent = sourceAnnotation.GetStructParent();
            PdfObject entry;

            if (!parentTree.TryGetValue(structParent, out entry))
            {
                continue;
            }

            element = entry.AsFlowNode();

            if (element == null)
            {
                continue;
            }

            // Cloning registers new nodes in nodeMap, so annotations sharing an ancestor reuse the
            // same clones.
            clone = CloneElementChain(targetPage, element, nodeMap);

            // When two annotations resolve to the same clone, the first one is kept.
            if (clone != null && !result.ContainsKey(clone))
            {
                result.Add(clone, targetAnnotation);
            }
        }

        return result;
    }

    /// <summary>
    /// Resolves the source page's struct-parents key in parentTree and builds a list of cloned
    /// elements. It returns an empty list when the key is missing, unresolved, or not a list.
    /// </summary>
    private static IItemList3 BuildParentTreeEntry(Page sourcePage, Page targetPage, ResourceMap<int, PdfObject> parentTree, Dictionary<int, IFlowNode> nodeMap)
    {
        IItemList3 result = PdfObjectFactory.CreateItemList((INodeContainer)sourcePage.ownerDocument.coreDocument.GetContainer());

        if (sourcePage.pageObject.GetPageInfo().GetStructParents() == null || sourcePage.pageObject.GetPageInfo().GetStructParents().AsNumber() == null)
        {
            return result;
        }

        IItemList3 sourceEntry;
        IFlowNode element, clone;
        int key = sourcePage.pageObject.GetPageInfo().GetStructParents().AsNumber().GetInt();
        PdfObject entry;

        if (!parentTree.TryGetValue(key, out entry))
        {
            return result;
        }

        sourceEntry = entry.AsItemList();

        if (sourceEntry == null)
        {
            return result;
        }

        // Iterates over Snapshot() rather than the live list while cloning adds to nodeMap.
        foreach (PdfObject item in sourceEntry.Snapshot())
        {
            if (item.IsNull())
            {
                // Null items are carried over as nulls, so their positions stay filled.
                result.Append(PdfObjectFactory.CreateNull());
            }
            else
            {
                element = item.AsFlowNode();

                if (element != null)
                {
                    clone = CloneElementChain(targetPage, element, nodeMap);

                    if (clone != null)
                    {
                        result.Append((PdfObject)clone);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Gives the document a structure root if it has none. The new root has a type name, an empty
    /// number tree, next key 0 and an empty kids list, and is registered as an indirect object in
    /// the container. Any of the last three entries missing from an existing root is then added.
    /// </summary>
    private static void EnsureStructureRoot(Document document)
    {
        INodeContainer container = document.coreDocument.GetContainer();
        INamedNodeCollection root;

        if (document.coreDocument.GetContainer().GetStructureRoot() == null || document.coreDocument.GetContainer().GetStructureRoot().AsNamedCollection() == null)
        {
            INamedNodeCollection newRoot = PdfObjectFactory.CreateDictionary(container, default(bool?));
            newRoot.Add(StringTable5.Lookup(-844737472), (PdfObject)new PdfName(StringTable5.Lookup(-845039235)));
            newRoot.Add(StringTable5.Lookup(-844310167), (PdfObject)PdfObjectFactory.CreateNumberTree(container));
            newRoot.Add(StringTable5.Lookup(-844169065), (PdfObject)PdfObjectFactory.CreateNumber(0));
            newRoot.Add(StringTable5.Lookup(-844882003), (PdfObject)PdfObjectFactory.CreateItemList(container));
            IFlowNode rootNode = PdfObjectFactory.CreateFlowNode(container, container.GetStyle().AllocateObjectNumber(), 0, (PdfObject)newRoot);
            document.coreDocument.GetContainer().AsNamedCollection().Add(StringTable5.Lookup(-845039235), (PdfObject)rootNode);
        }

        root = document.coreDocument.GetContainer().GetStructureRoot().AsNamedCollection();

        if (!root.Contains(StringTable5.Lookup(-844310167)))
        {
            root.Add(StringTable5.Lookup(-844310167), (PdfObject)PdfObjectFactory.CreateNumberTree(container));
        }

        if (!root.Contains(StringTable5.Lookup(-844169065)))
        {
            root.Add(StringTable5.Lookup(-844169065), (PdfObject)PdfObjectFactory.CreateNumber(0));
        }

        // A kids entry that is missing or is not a list gets an empty list added, since the group
        // element is appended to a list.
        if (!root.Contains(StringTable5.Lookup(-844882003)) || root[StringTable5.Lookup(-844882003)].AsItemList() == null)
        {
            root.Add(StringTable5.Lookup(-844882003), (PdfObject)PdfObjectFactory.CreateItemList(container));
        }
    }

    /// <summary>
    /// Creates an indirect element with a type name, a fixed structure-type name, a link to parent
    /// and an empty kids list, ready to receive merged kids.
    /// </summary>
    private static IFlowNode CreateGroupElement(IFlowNode parent, INodeContainer container)
    {
        INamedNodeCollection element = PdfObjectFactory.CreateDictionary(container, default(bool?));
        element.Add(StringTable5.Lookup(-844737472), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844306692)));
        element.Add(StringTable5.Lookup(-844883875), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-845006570)));
        element.Add(StringTable5.Lookup(-844735391), (PdfObject)parent);
        element.Add(StringTable5.Lookup(-844882003), (PdfObject)PdfObjectFactory.CreateItemList(container));
        IFlowNode node = PdfObjectFactory.CreateFlowNode(container, container.GetStyle().AllocateObjectNumber(), 0, (PdfObject)element);

        return node;
    }

    /// <summary>
    /// Returns null when the root has no kids list. Otherwise it returns the first kid whose
    /// structure-type entry matches the group name, or creates one and appends it, so repeated
    /// merges reuse one group.
    /// </summary>
    private static IFlowNode FindOrCreateGroupElement(IFlowNode root, INodeContainer container)
    {
        IFlowNode group;
        INamedNodeCollection rootEntries = root.AsNamedCollection();

        if (rootEntries == null || !rootEntries.Contains(StringTable5.Lookup(-844882003)) || rootEntries[StringTable5.Lookup(-844882003)].AsItemList() == null)
        {
            return null;
        }

        group = null;
        INamedNodeCollection kidEntries;
        IItemList3 kids = rootEntries[StringTable5.Lookup(-844882003)].AsItemList();

        foreach (PdfObject kid in kids)
        {
            kidEntries = kid.AsNamedCollection();

            if (kidEntries != null && kidEntries.Contains(StringTable5.Lookup(-844883875)) && kidEntries[StringTable5.Lookup(-844883875)].ToString() == StringTable5.Lookup(-845006570))
            {
                group = kid.AsFlowNode();
                break;
            }
        }

        if (group == null)
        {
            group = CreateGroupElement(root, container);
            kids.Append((PdfObject)group);
        }

        return group;
    }

    /// <summary>
    /// The source root's children are not copied themselves: CopyElement merges each child's kids
    /// into the group, which all root children map to in nodeMap.
    /// </summary>
    private static void CopyChildren(Dictionary<int, IFlowNode> nodeMap, IFlowNode sourceRoot, IFlowNode targetRoot, INodeContainer container, ObjectCopier copier)
    {
        INamedNodeCollection sourceEntries = sourceRoot.AsNamedCollection();

        if (sourceEntries == null || !sourceEntries.Contains(StringTable5.Lookup(-844882003)))
        {
            return;
        }

        IFlowNode group = FindOrCreateGroupElement(targetRoot, container);

        if (sourceEntries[StringTable5.Lookup(-844882003)].AsItemList() != null)
        {
            foreach (PdfObject kid in sourceEntries[StringTable5.Lookup(-844882003)].AsItemList())
            {
                IFlowNode child = kid.AsFlowNode();

                if (child != null)
                {
                    CopyElement(nodeMap, child, group, container, copier);
                }
            }
        }
        else
        {
            IFlowNode child = sourceEntries[StringTable5.Lookup(-844882003)].AsFlowNode();

            if (child != null)
            {
                CopyElement(nodeMap, child, group, container, copier);
            }
        }
    }

    /// <summary>
    /// Copies source's kids under target. A list goes through CopyKidsArray. A single node is
    /// linked and recursed into only when it is in nodeMap, so unmapped subtrees are dropped.
    /// </summary>
    private static void CopyElement(Dictionary<int, IFlowNode> nodeMap, IFlowNode source, IFlowNode target, INodeContainer container, ObjectCopier copier)
    {
        INamedNodeCollection sourceEntries = source.AsNamedCollection();
        INamedNodeCollection targetEntries = target.AsNamedCollection();

        if (sourceEntries == null || !sourceEntries.Contains(StringTable5.Lookup(-844882003)) || targetEntries == null)
        {
            return;
        }

        PdfObject kids = sourceEntries[StringTable5.Lookup(-844882003)];

        if (kids.IsItemList())
        {
            CopyKidsArray(sourceEntries, targetEntries, nodeMap, container, copier);

            return;
        }

        if (kids.IsFlowNode())
        {
            IFlowNode child = kids.AsFlowNode();
            IFlowNode mapped;

            if (nodeMap.TryGetValue(child.GetDepth(), out mapped))
            {
                targetEntries.Add(StringTable5.Lookup(-844882003), (PdfObject)mapped);
                CopyElement(nodeMap, child, mapped, container, copier);
            }
        }
    }

    /// <summary>
    /// Appends the collected kids to target's existing kids list, or to a new list added to target
    /// when it has none.
    /// </summary>
    private static void CopyKidsArray(INamedNodeCollection source, INamedNodeCollection target, Dictionary<int, IFlowNode> nodeMap, INodeContainer container, ObjectCopier copier)
    {
        IItemList3 targetKids;
        List<PdfObject> kids = CollectKids(source, nodeMap, container, copier);

        if (target.Contains(StringTable5.Lookup(-844882003)) && target[StringTable5.Lookup(-844882003)].AsItemList() != null)
        {
            targetKids = target[StringTable5.Lookup(-844882003)].AsItemList();
        }
        else
        {
            targetKids = PdfObjectFactory.CreateItemList(container);
            target.Add(StringTable5.Lookup(-844882003), (PdfObject)targetKids);
        }

        foreach (PdfObject kid in kids)
        {
            targetKids.Append(kid);
        }
    }

    /// <summary>
    /// Keeps mapped node kids, where AddReferencedKid recurses, and content-reference dictionaries
    /// whose page is mapped. A numeric kid is kept only when the element has a parent entry and its
    /// page entry maps to a page in nodeMap.
    /// </summary>
    private static List<PdfObject> CollectKids(INamedNodeCollection element, Dictionary<int, IFlowNode> nodeMap, INodeContainer container, ObjectCopier copier)
    {
        List<PdfObject> result = new List<PdfObject>();
        IItemList3 kids = element[StringTable5.Lookup(-844882003)].AsItemList();

        foreach (PdfObject kid in kids)
        {
            if (kid.IsFlowNode())
            {
                AddReferencedKid(nodeMap, container, copier, result, kid);

                continue;
            }

            if (kid.IsNamedCollection())
            {
                AddContentReference(nodeMap, container, copier, result, kid);
            }
            else if (kid.IsNumeric() && element.Contains(StringTable5.Lookup(-844735391)))
            {
                IFlowNode page = element[StringTable5.Lookup(-844306727)].AsFlowNode();

                if (page != null && nodeMap.ContainsKey(page.GetDepth()))
                {
                    result.Add(kid);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Adds the mapped counterpart of a node kid and copies its kids into that counterpart; an
    /// unmapped kid adds nothing.
    /// </summary>
    private static void AddReferencedKid(Dictionary<int, IFlowNode> nodeMap, INodeContainer container, ObjectCopier copier, List<PdfObject> result, PdfObject kid)
    {
        IFlowNode child = kid.AsFlowNode();
        IFlowNode mapped;

        if (nodeMap.TryGetValue(child.GetDepth(), out mapped))
        {
            result.Add((PdfObject)mapped);
            CopyElement(nodeMap, child, mapped, container, copier);
        }
    }

    /// <summary>
    /// Keeps a content-reference dictionary only when its page entry maps to a target page. The
    /// clone takes that target page and gets no parent entry.
    /// </summary>
    private static void AddContentReference(Dictionary<int, IFlowNode> nodeMap, INodeContainer container, ObjectCopier copier, List<PdfObject> result, PdfObject kid)
    {
        INamedNodeCollection entries = kid.AsNamedCollection();

        if (entries.Contains(StringTable5.Lookup(-844306727)))
        {
            IFlowNode page = entries[StringTable5.Lookup(-844306727)].AsFlowNode();

            if (page != null)
            {
                IFlowNode mappedPage;

                if (nodeMap.TryGetValue(page.GetDepth(), out mappedPage))
                {
                    INamedNodeCollection copy = CloneElement(mappedPage, (IFlowNode)null, entries, container, copier);
                    result.Add((PdfObject)copy);
                }
            }
        }
    }

    /// <summary>
    /// Walks parent links upward from node until it reaches a node in nodeMap, returning the
    /// unmapped nodes from the topmost down to node. Example: C's parent is B and B's parent A is
    /// mapped to group, so the result is [B, C] with mappedAncestor set to group. A repeated
    /// GetDepth() value or a missing parent link gives an empty chain and null.
    /// </summary>
    private static IFlowNode[] GetAncestorChain(IFlowNode node, Dictionary<int, IFlowNode> nodeMap, out IFlowNode mappedAncestor)
    {
        Stack<IFlowNode> chain = new Stack<IFlowNode>();
        HashSet<int> visited = new HashSet<int>();
        IFlowNode current = node;

        while (!nodeMap.TryGetValue(current.GetDepth(), out mappedAncestor))
        {
            if (!visited.Add(current.GetDepth()))
            {
                mappedAncestor = null;

                return EmptyNodes;
            }

            chain.Push(current);
            INamedNodeCollection entries = current.AsNamedCollection();

            if (entries == null || !entries.Contains(StringTable5.Lookup(-844735391)) || entries[StringTable5.Lookup(-844735391)].AsFlowNode() == null)
            {
                mappedAncestor = null;

                return EmptyNodes;
            }

            current = entries[StringTable5.Lookup(-844735391)].AsFlowNode();
        }

        return chain.ToArray();
    }

    /// <summary>
    /// Clones each unmapped ancestor top-down, linking each clone to the previous one and
    /// registering it in nodeMap. It returns the clone of node, node's existing mapping when it was
    /// already mapped, or null when the chain breaks.
    /// </summary>
    private static IFlowNode CloneElementChain(Page page, IFlowNode node, Dictionary<int, IFlowNode> nodeMap)
    {
        IFlowNode parent;

        foreach (IFlowNode ancestor in GetAncestorChain(node, nodeMap, out parent))
        {
            node = ancestor;
            IFlowNode clone;
            INamedNodeCollection entries = node.AsNamedCollection();
            INamedNodeCollection cloneEntries = CloneElement((IFlowNode)page.pageObject, parent, entries, (INodeContainer)page.pageObject, page.ownerDocument.GetResourceOptimizer());
            int objectNumber = page.pageObject.GetStyle().AllocateObjectNumber();
            clone = PdfObjectFactory.CreateFlowNode((INodeContainer)page.pageObject, objectNumber, 0, (PdfObject)cloneEntries);
            nodeMap.Add(node.GetDepth(), clone);
            parent = clone;
        }

        return parent;
    }

    /// <summary>
    /// Copies entries into a new dictionary. The parent entry is replaced by parent, or left out
    /// when parent is null. Kids are kept only when they are a single number, since child lists are
    /// rebuilt by CopyChildren. The page entry is replaced by page, and every other value goes
    /// through copier.
    /// </summary>
    private static INamedNodeCollection CloneElement(IFlowNode page, IFlowNode parent, INamedNodeCollection entries, INodeContainer container, ObjectCopier copier)
    {
        INamedNodeCollection clone = new PdfDictionary(container);

        foreach (string key in entries.Keys())
        {
            if (key == StringTable5.Lookup(-844735391))
            {
                if (parent != null)
                {
                    clone.Add(StringTable5.Lookup(-844735391), (PdfObject)parent);
                }
            }
            else if (key == StringTable5.Lookup(-844882003))
            {
                if (entries[key].AsNumber() != null)
                {
                    clone.Add(key, entries[key]);
                }
            }
            else if (key == StringTable5.Lookup(-844306727))
            {
                clone.Add(StringTable5.Lookup(-844306727), (PdfObject)page);
            }
            else
            {
                clone.Add(key, copier.Copy(entries[key]));
            }
        }

        return clone;
    }
}
