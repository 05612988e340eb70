/*
 * Carries logical-structure data from a source Document into a target Document when pages, or one
 * page drawn through an XForm, are merged. MergePages and MergePageContent return early unless the
 * source struct tree root holds both the 1581079049 and 1580565954 entries. Otherwise they run
 * EnsureStructTree on the target, read the source's integer-keyed tree with CollectionLoader, and
 * read the target's counter from 1581158051. A Dictionary named mapped, keyed by source object
 * numbers, links the two sides. Every source root kid maps to one document element in the target,
 * source pages map to destination pages, and ancestor elements cloned on demand are added as they
 * are made. Page and annotation entries then get counter-drawn keys in the target tree, source
 * kids are re-attached under the document element, the counter is written back and root entries
 * the target lacks are copied, with MergeNameTree keeping only names that match fields found under
 * the target root.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

internal static class PdfFormMerger
{
    /// <summary>
    /// Shared zero-length result from GetUnmappedAncestors when no mapped ancestor is reached, so
    /// the loop in CloneElementForPage runs zero times and returns a null parent.
    /// </summary>
    private static readonly IChannelState[] EmptyReferences = new IChannelState[0];

    internal static void MergePages(Document source, Document target, int[] pageIndexes)
    {
        // Treats the merged pages as the last pageIndexes.Length pages of target. Example: a
        // target of 10 pages and 3 merged pages gives 8, so the destinations are 8, 9 and 10,
        // which are the final positions when Pages runs from 1 to Count.
        var destPageIndex = target.Pages.Count - pageIndexes.Length + 1;
        var destArr = new int[pageIndexes.Length];
        for (var i = 0; i < destArr.Length; i++)
        {
            destArr[i] = i + destPageIndex;
        }

        // The two arrays are then paired position by position: source page pageIndexes[i] goes to
        // target page destArr[i].
        MergePages(source, pageIndexes, target, destArr);
    }

    private static void MergePages(Document sourceDoc, int[] sourcePageIndexes, Document targetDoc, int[] targetPageIndexes)
    {
        // Without a source struct tree root there is nothing to carry over, and the target is left
        // untouched.
        if (sourceDoc.rawDocument.GetContext().GetStructTreeRoot() == null)
        {
            return;
        }

        INamedValueMap sourceRoot = sourceDoc.rawDocument.GetContext().GetStructTreeRoot().GetOsu();
        // Both entries are needed: the first feeds the integer-keyed lookup below, and the second
        // holds the kids walked by MapRootKids and MergeKids.
        if (!sourceRoot.ContainsKey(StringDecoder2.GetString(1581079049)) || !sourceRoot.ContainsKey(StringDecoder2.GetString(1580565954)))
        {
            return;
        }

        // This must run before targetRoot is read, because it adds the 1581079049 and 1581158051
        // entries and a kids array whenever they are missing, so the indexers below find values.
        EnsureStructTree(targetDoc);
        INamedValueMap targetRoot = targetDoc.rawDocument.GetContext().GetStructTreeRoot().GetOsu();

        DefaultValueDictionary<int, IStreamObject> parentTree = CollectionLoader.CollectIntegerEntries(sourceRoot[StringDecoder2.GetString(1581079049)], null);
        ITreeNode2 targetParentTree = GetParentTree(targetRoot);
        // nextKey is the first free key in the target tree. Each merged page uses one key, and
        // each of its tagged annotations uses one more.
        int nextKey = targetRoot[StringDecoder2.GetString(1581158051)].GetSm().IntValue();

        IChannelState documentElement = GetOrCreateDocumentElement(targetDoc.rawDocument.GetContext().GetStructTreeRoot(), targetDoc.rawDocument.GetContext());
        // Every source root kid maps to documentElement, so the children of source top-level
        // elements are placed under that one element instead of being copied one level higher.
        Dictionary<int, IChannelState> mapped = MapRootKids(sourceDoc.rawDocument.GetContext().GetStructTreeRoot(), documentElement);

        // Pages are mapped in their own loop before any structure is cloned, so ancestor lookups
        // in the next loop already see every selected page. Both loops stop at the shorter array.
        for (var i = 0; i < sourcePageIndexes.Length && i < targetPageIndexes.Length; i++)
        {
            Page sourcePage = sourceDoc.Pages[sourcePageIndexes[i]];
            Page destPage = targetDoc.Pages[targetPageIndexes[i]];
            // Dictionary.Add throws ArgumentException if this object number is already a key, for
            // example when a source page is listed twice.
            mapped.Add(sourcePage.rawPage.GetObjectNumber(), (IChannelState)destPage.rawPage);
        }

        for (var i = 0; i < sourcePageIndexes.Length && i < targetPageIndexes.Length; i++)
        {
            Page sourcePage = sourceDoc.Pages[sourcePageIndexes[i]];
            Page destPage = targetDoc.Pages[targetPageIndexes[i]];
            // The counter is threaded through each call, so each page continues from the keys the
            // previous page used.
            nextKey = MergePageStructure(sourcePage, destPage, parentTree, targetParentTree, nextKey, mapped);
        }

        IChannelState sourceStructRoot = sourceDoc.rawDocument.GetContext().GetStructTreeRoot();
        IChannelState targetStructRoot = targetDoc.rawDocument.GetContext().GetStructTreeRoot();
        DocumentContext targetContext = targetDoc.rawDocument.GetContext();
        // This runs after the page loop, so mapped already holds every clone made for pages and
        // annotations, and only mapped elements are re-attached.
        MergeKids(mapped, sourceStructRoot, targetStructRoot, targetContext, targetDoc.GetGraphCloner());

        // The counter is stored back so a later merge into the same target starts after the keys
        // used here.
        targetRoot.SetChild(StringDecoder2.GetString(1581158051), (IStreamObject)PdfObjectFactory.CreateNumber(nextKey));
        CopyRootEntries(targetDoc, sourceRoot, targetRoot);

        // The MergeNameTree pass runs only when the source root holds a 1581033105 entry.
        if (sourceRoot.ContainsKey(StringDecoder2.GetString(1581033105)))
        {
            MergeNameTree(sourceDoc.rawDocument.GetContext().GetStructTreeRoot(), targetDoc.rawDocument.GetContext().GetStructTreeRoot(), targetDoc.rawDocument.GetContext());
        }
    }

    /// <summary>
    /// Walks depth-first. A node is added when its 1580231791 entry is non-empty text or a
    /// non-empty string, and its 1580565954 kids are still visited, so both a node and its
    /// descendants can be added. The kids may be an array or a single reference, and null
    /// references are skipped.
    /// </summary>
    internal static void CollectTerminalFields(IChannelState node, List<IChannelState> fields)
    {
        INamedValueMap dictionary = node.GetOsu();
        if (dictionary == null)
        {
            return;
        }

        if (dictionary.ContainsKey(StringDecoder2.GetString(1580231791)))
        {
            // GetTextEntry is tried first, and GetStringEntry is used only when that returns null.
            if (!string.IsNullOrEmpty(CommonHelpers.GetTextEntry(dictionary, StringDecoder2.GetString(1580231791)) ?? CommonHelpers.GetStringEntry(dictionary, StringDecoder2.GetString(1580231791))))
            {
                fields.Add(node);
            }
        }

        if (dictionary.ContainsKey(StringDecoder2.GetString(1580565954)))
        {
            if (dictionary[StringDecoder2.GetString(1580565954)].GetSdl() != null)
            {
                foreach (IStreamObject kid in dictionary[StringDecoder2.GetString(1580565954)].GetSdl())
                {
                    IChannelState child = kid.GetWav();
                    if (child == null)
                    {
                        continue;
                    }

                    CollectTerminalFields(child, fields);
                }
            }
            else if (dictionary[StringDecoder2.GetString(1580565954)].GetWav() != null)
            {
                CollectTerminalFields(dictionary[StringDecoder2.GetString(1580565954)].GetWav(), fields);
            }
        }
    }

    /// <summary>
    /// The fields list is consumed as names are matched, so each target field can be attached to at
    /// most one name. If the target has no such fields, the target root is not changed.
    /// </summary>
    private static void MergeNameTree(IChannelState sourceRoot, IChannelState targetRoot, DocumentContext context)
    {
        var fields = new List<IChannelState>();
        CollectTerminalFields(targetRoot, fields);
        if (fields.Count == 0)
        {
            return;
        }

        // The new tree is built from scratch, and only branches of the source that match a field
        // are copied into it.
        INamedValueMap tree = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
        INamedValueMap source = sourceRoot.GetOsu();
        if (source.ContainsKey(StringDecoder2.GetString(1581033105)))
        {
            INamedValueMap sourceTree = source[StringDecoder2.GetString(1581033105)].GetOsu();
            // An empty string means "unset" in the limits arrays. UpdateLimits and the comparisons
            // in CopyNameTreeNode fill the first empty bound they see.
            var limits = new string[2];
            limits[0] = string.Empty;
            limits[1] = string.Empty;
            CopyNameTreeNode(sourceTree, tree, fields, limits);
        }

        targetRoot.GetOsu().AddChild(StringDecoder2.GetString(1581033105), (IStreamObject)tree);
    }

    /// <summary>
    /// Recurses into the kids under 1580231742 first and then into the pairs under 1580230524,
    /// widening nodeLimits from both. It stops as soon as every field has been matched.
    /// </summary>
    private static void CopyNameTreeNode(INamedValueMap source, INamedValueMap target, List<IChannelState> fields, string[] limits)
    {
        if (fields.Count == 0)
        {
            return;
        }

        // Each node collects its own limits and then widens the caller's limits, so parent nodes
        // end up covering the range of all their kids.
        var nodeLimits = new string[2];
        nodeLimits[0] = string.Empty;
        nodeLimits[1] = string.Empty;
        // nodeLimits is passed down into the kids, so a parent's range covers every name kept
        // beneath it.
        if (source.ContainsKey(StringDecoder2.GetString(1580231742)))
        {
            IMutableNodeList sourceKids = source[StringDecoder2.GetString(1580231742)].GetSdl();
            if (sourceKids != null)
            {
                IMutableNodeList kids = CopyNameTreeKids(sourceKids, fields, nodeLimits, target);
                // An empty kids array is not written, so branches with no matched fields leave no
                // trace in the target node.
                if (kids.GetCount() > 0)
                {
                    target.SetChild(StringDecoder2.GetString(1580231742), (IStreamObject)kids);
                }
            }
        }

        if (source.ContainsKey(StringDecoder2.GetString(1580230524)))
        {
            IMutableNodeList sourceNames = source[StringDecoder2.GetString(1580230524)].GetSdl();
            if (sourceNames != null)
            {
                IMutableNodeList names = CollectMatchedNames(sourceNames, target, fields, nodeLimits);
                if (names.GetCount() > 0)
                {
                    target.SetChild(StringDecoder2.GetString(1580230524), (IStreamObject)names);
                }
            }
        }

        // string.CompareTo uses the current culture's ordering. The caller's lower bound only
        // moves down and its upper bound only moves up.
        if (!string.IsNullOrEmpty(nodeLimits[0]) && (string.IsNullOrEmpty(limits[0]) || nodeLimits[0].CompareTo(limits[0]) < 0))
        {
            limits[0] = nodeLimits[0];
        }

        if (!string.IsNullOrEmpty(nodeLimits[1]) && (string.IsNullOrEmpty(limits[1]) || nodeLimits[1].CompareTo(limits[1]) > 0))
        {
            limits[1] = nodeLimits[1];
        }

        // A limits entry is written only when the source node had one and both bounds were set by
        // names kept at or below this node.
        if (source.ContainsKey(StringDecoder2.GetString(1581169937)) && !string.IsNullOrEmpty(nodeLimits[0]) && !string.IsNullOrEmpty(nodeLimits[1]))
        {
            IMutableNodeList limitArray = PdfObjectFactory.CreateArray((DocumentContext)target);
            limitArray.Add((IStreamObject)PdfObjectFactory.CreateStringObjectFromText(nodeLimits[0], (DocumentContext)target));
            limitArray.Add((IStreamObject)PdfObjectFactory.CreateStringObjectFromText(nodeLimits[1], (DocumentContext)target));
            target.SetChild(StringDecoder2.GetString(1581169937), (IStreamObject)limitArray);
        }
    }

    /// <summary>
    /// Reads the array as name/value pairs: a non-reference item sets the current name, and the
    /// next reference item is matched against fields by that name. Example: ["a", r1, "b", r2] with
    /// one field named "b" gives ["b", field]. The target field is stored, not the source value.
    /// </summary>
    private static IMutableNodeList CollectMatchedNames(IMutableNodeList names, DocumentContext context, List<IChannelState> fields, string[] limits)
    {
        IMutableNodeList result = PdfObjectFactory.CreateArray(context);
        string name = string.Empty;
        foreach (IStreamObject item in names)
        {
            if (item.GetWav() != null)
            {
                IChannelState field = FindWidgetByName(fields, name);
                if (field != null)
                {
                    UpdateLimits(limits, name);
                    result.Add((IStreamObject)PdfObjectFactory.CreateStringObjectFromText(name, context));
                    result.Add((IStreamObject)field);
                    // Removing the matched field stops a later duplicate name from matching it
                    // again, and it lets CopyNameTreeKids detect that a branch matched something.
                    fields.Remove(field);
                    name = string.Empty;
                }
            }
            else
            {
                // ExpressionHelper.ToStringOrDefault is given a null default here.
                name = ExpressionHelper.ToStringOrDefault(item, null);
            }
        }

        return result;
    }

    /// <summary>
    /// Widens the range to include name. Example: ["c", "f"] with "a" becomes ["a", "f"], and with
    /// "k" it becomes ["c", "k"].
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
    /// Each kid is copied into a fresh dictionary. A kid is dropped when copying it matched no
    /// fields, which is detected by fields.Count being unchanged. Kids that were references in the
    /// source become new indirect objects with newly allocated numbers, while inline kids stay
    /// inline.
    /// </summary>
    private static IMutableNodeList CopyNameTreeKids(IMutableNodeList kids, List<IChannelState> fields, string[] limits, DocumentContext context)
    {
        IMutableNodeList result = PdfObjectFactory.CreateArray(context);
        foreach (IStreamObject kid in kids)
        {
            INamedValueMap kidDictionary = kid.GetOsu();
            if (kidDictionary == null)
            {
                continue;
            }

            INamedValueMap copy = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
            IChannelState reference = kid.GetWav();
            int count = fields.Count;
            CopyNameTreeNode(kidDictionary, copy, fields, limits);
            if (count == fields.Count)
            {
                continue;
            }

            if (reference == null)
            {
                result.Add((IStreamObject)copy);
                continue;
            }

            IChannelState indirect = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)copy);
            result.Add((IStreamObject)indirect);
        }

        return result;
    }

    /// <summary>
    /// Returns the first field in list order whose 1580231791 value equals name, ignoring case with
    /// OrdinalIgnoreCase.
    /// </summary>
    internal static IChannelState FindWidgetByName(List<IChannelState> fields, string name)
    {
        foreach (IChannelState field in fields)
        {
            INamedValueMap dictionary = field.GetOsu();
            if (dictionary == null || !ExpressionHelper.ToStringOrDefault(dictionary[StringDecoder2.GetString(1580231791)], null).Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            return field;
        }

        return null;
    }

    /// <summary>
    /// Does the same work as MergePages for a single source page shown through xForm on destPage.
    /// It uses the same early returns, and it gives the page's key to the form dictionary instead
    /// of the page.
    /// </summary>
    internal static void MergePageContent(Page sourcePage, Page destPage, XForm xForm)
    {
        Document sourceDoc = sourcePage.ownerDocument;
        Document destDoc = destPage.ownerDocument;

        if (sourceDoc.rawDocument.GetContext().GetStructTreeRoot() == null)
        {
            return;
        }

        INamedValueMap sourceRoot = sourceDoc.rawDocument.GetContext().GetStructTreeRoot().GetOsu();
        if (!sourceRoot.ContainsKey(StringDecoder2.GetString(1581079049)) || !sourceRoot.ContainsKey(StringDecoder2.GetString(1580565954)))
        {
            return;
        }

        EnsureStructTree(destDoc);
        DefaultValueDictionary<int, IStreamObject> parentTree = CollectionLoader.CollectIntegerEntries(sourceRoot[StringDecoder2.GetString(1581079049)], null);
        INamedValueMap destRoot = destDoc.rawDocument.GetContext().GetStructTreeRoot().GetOsu();
        ITreeNode2 destParentTree = GetParentTree(destRoot);
        int nextKey = destRoot[StringDecoder2.GetString(1581158051)].GetSm().IntValue();
        nextKey = MergeFormStructure(sourcePage, destPage, xForm, parentTree, destParentTree, nextKey);
        destRoot.SetChild(StringDecoder2.GetString(1581158051), (IStreamObject)PdfObjectFactory.CreateNumber(nextKey));
        CopyRootEntries(destDoc, sourceRoot, destRoot);
    }

    private static void CopyRootEntries(Document document, INamedValueMap sourceRoot, INamedValueMap targetRoot)
    {
        // Source root entries the target lacks are copied through the GraphCloner. Entries the
        // target already has are kept, and the four keys handled elsewhere are skipped.
        foreach (string key in sourceRoot.Keys())
        {
            if (key == StringDecoder2.GetString(1580565954))
            {
                continue;
            }

            if (!(key == StringDecoder2.GetString(1581079049)) && !(key == StringDecoder2.GetString(1581158051)) && !(key == StringDecoder2.GetString(1581033105)) && !targetRoot.ContainsKey(key))
            {
                targetRoot.SetChild(key, document.GetGraphCloner().Copy(sourceRoot[key]));
            }
        }

        INamedValueMap catalog = document.rawDocument.GetContext().GetOsu();
        // The catalog gets a 1581158179 dictionary with 1581218088 set to true only when it has
        // none; an existing dictionary is left as it is.
        if (!catalog.ContainsKey(StringDecoder2.GetString(1581158179)))
        {
            INamedValueMap markInfo = PdfObjectFactory.CreateStreamDictionary((DocumentContext)document.rawDocument.GetContext(), default(bool?));
            markInfo.SetChild(StringDecoder2.GetString(1581218088), (IStreamObject)PdfObjectFactory.CreateBoolean(true));
            catalog.SetChild(StringDecoder2.GetString(1581158179), (IStreamObject)markInfo);
        }
    }

    /// <summary>
    /// Clones the source page's parent elements for destPage, records them under nextKey, gives the
    /// page that key and then gives each mapped annotation the next key. Example: nextKey 5 and two
    /// tagged annotations give the page 5, the annotations 6 and 7, and a return value of 8.
    /// </summary>
    private static int MergePageStructure(Page sourcePage, Page destPage, DefaultValueDictionary<int, IStreamObject> parentTree, ITreeNode2 destParentTree, int nextKey, Dictionary<int, IChannelState> mapped)
    {
        DocumentContext context = destPage.ownerDocument.rawDocument.GetContext();
        IMutableNodeList parents = CollectPageParents(sourcePage, destPage, parentTree, mapped);
        // AddParentTreeEntry returns the key unchanged, so the increment below is what moves the
        // counter forward.
        nextKey = AddParentTreeEntry(destParentTree, nextKey, context, parents);
        INumericValue pageKey = PdfObjectFactory.CreateNumber(nextKey);
        destPage.rawPage.GetOsu().AddChild(StringDecoder2.GetString(1580231747), (IStreamObject)pageKey);
        nextKey++;
        // The pairs are keyed by clone, so when several annotations resolve to the same cloned
        // element only the first receives a key.
        foreach (KeyValuePair<IChannelState, Annotation> pair in MapAnnotationParents(sourcePage, destPage, parentTree, mapped))
        {
            INumericValue annotationKey = PdfObjectFactory.CreateNumber(nextKey++);
            pair.Value.SetStructParent(annotationKey.IntValue());
            destParentTree.AddEntry(annotationKey, pair.Key);
        }

        return nextKey;
    }

    /// <summary>
    /// Unlike MergePages, this builds its own mapped dictionary containing only the source root
    /// kids and this one page. The key goes on the form dictionary, and integer kids of the
    /// collected parents are then rewritten to point into xForm.
    /// </summary>
    private static int MergeFormStructure(Page sourcePage, Page destPage, XForm xForm, DefaultValueDictionary<int, IStreamObject> parentTree, ITreeNode2 destParentTree, int nextKey)
    {
        DocumentContext context = destPage.ownerDocument.rawDocument.GetContext();
        IChannelState sourceStructRoot = sourcePage.ownerDocument.rawDocument.GetContext().GetStructTreeRoot();
        IChannelState destStructRoot = destPage.ownerDocument.rawDocument.GetContext().GetStructTreeRoot();
        IChannelState documentElement = GetOrCreateDocumentElement(destStructRoot, context);
        Dictionary<int, IChannelState> mapped = MapRootKids(sourceStructRoot, documentElement);
        mapped.Add(sourcePage.rawPage.GetObjectNumber(), (IChannelState)destPage.rawPage);
        IMutableNodeList parents = CollectPageParents(sourcePage, destPage, parentTree, mapped);
        nextKey = AddParentTreeEntry(destParentTree, nextKey, context, parents);
        INumericValue formKey = PdfObjectFactory.CreateNumber(nextKey);
        xForm.rawForm.GetOsu().AddChild(StringDecoder2.GetString(1580231747), (IStreamObject)formKey);
        nextKey++;
        MergeKids(mapped, sourceStructRoot, destStructRoot, context, destPage.ownerDocument.GetGraphCloner());
        RedirectContentReferences(destPage, xForm, context, parents);
        return nextKey;
    }

    /// <summary>
    /// For each collected parent with 1580565954 kids, a single number kid becomes one reference
    /// dictionary. In an array, each number is replaced and other items are kept. The parent's
    /// 1581033136 entry is then removed, because the new reference dictionaries carry the page
    /// themselves. Null placeholders are skipped because GetOsu returns null for them.
    /// </summary>
    private static void RedirectContentReferences(Page page, XForm xForm, DocumentContext context, IMutableNodeList parents)
    {
        foreach (IStreamObject parent in parents)
        {
            INamedValueMap dictionary = parent.GetOsu();
            if (dictionary == null)
            {
                continue;
            }

            if (dictionary.ContainsKey(StringDecoder2.GetString(1580565954)))
            {
                IStreamObject kids = CreateContentReference(page, xForm, context, dictionary[StringDecoder2.GetString(1580565954)]);
                if (kids == null)
                {
                    kids = RedirectContentArray(page, xForm, context, dictionary[StringDecoder2.GetString(1580565954)]);
                }

                if (kids != null)
                {
                    dictionary.AddChild(StringDecoder2.GetString(1580565954), kids);
                    dictionary.RemoveChild(StringDecoder2.GetString(1581033136));
                }
            }
        }
    }

    private static IStreamObject RedirectContentArray(Page page, XForm xForm, DocumentContext context, IStreamObject kids)
    {
        if (kids.GetSdl() == null)
        {
            return null;
        }

        IMutableNodeList result = PdfObjectFactory.CreateArray(context);
        foreach (IStreamObject kid in kids.GetSdl())
        {
            IStreamObject reference = CreateContentReference(page, xForm, context, kid);
            if (reference != null)
            {
                result.Add(reference);
            }
            else
            {
                result.Add(kid);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns null for any kid that is not a number, and callers use that to keep the kid as it
    /// is. A number is wrapped in a new dictionary holding the number, the form, the page and the
    /// 1580725613 name 1581031773.
    /// </summary>
    private static IStreamObject CreateContentReference(Page page, XForm xForm, DocumentContext context, IStreamObject kid)
    {
        if (kid.GetSm() == null)
        {
            return null;
        }

        INumericValue contentId = kid.GetSm();
        INamedValueMap reference = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
        reference.SetChild(StringDecoder2.GetString(1581149149), (IStreamObject)contentId);
        reference.SetChild(StringDecoder2.GetString(1581031755), (IStreamObject)xForm.rawForm);
        reference.SetChild(StringDecoder2.GetString(1581033136), (IStreamObject)page.rawPage);
        reference.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1581031773)));
        return reference;
    }

    /// <summary>
    /// Searches the tree entries linearly for key. If the entry found holds an array, parents are
    /// appended to that array. If nothing is found, parents is stored as a new indirect object
    /// under a new number.
    /// </summary>
    private static int AddParentTreeEntry(ITreeNode2 parentTree, int key, DocumentContext context, IMutableNodeList parents)
    {
        IStreamObject existing = null;
        foreach (ValuePair4 entry in parentTree.GetEntries())
        {
            if (entry.First().GetSm() != null && entry.First().GetSm().IntValue() == key)
            {
                existing = entry.Second();
                break;
            }
        }

        if (existing != null && existing.GetSdl() != null)
        {
            IMutableNodeList list = existing.GetSdl();
            foreach (IStreamObject parent in parents)
            {
                list.Add(parent);
            }
        }
        else
        {
            INumericValue number = PdfObjectFactory.CreateNumber(key);
            parentTree.AddEntry(number, PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)parents));
        }

        return key;
    }

    /// <summary>
    /// Every root kid's object number maps to the same target, whether the kids are an array or a
    /// single reference.
    /// </summary>
    private static Dictionary<int, IChannelState> MapRootKids(IChannelState sourceRoot, IChannelState target)
    {
        var result = new Dictionary<int, IChannelState>();
        INamedValueMap dictionary = sourceRoot.GetOsu();
        if (dictionary[StringDecoder2.GetString(1580565954)].GetSdl() != null)
        {
            foreach (IStreamObject kid in dictionary[StringDecoder2.GetString(1580565954)].GetSdl())
            {
                result.Add(kid.GetWav().GetObjectNumber(), target);
            }
        }
        else
        {
            IChannelState kid = dictionary[StringDecoder2.GetString(1580565954)].GetWav();
            if (kid != null)
            {
                result.Add(kid.GetObjectNumber(), target);
            }
        }

        return result;
    }

    /// <summary>
    /// The referenced object is wrapped with CreateActionFromReference. A node with no children is
    /// used as it is, a single child is used in its place, and otherwise GetLeafNode picks the node
    /// that new entries are added to.
    /// </summary>
    private static ITreeNode2 GetParentTree(INamedValueMap root)
    {
        ITreeNode2 parentTree = PdfObjectFactory.CreateActionFromReference(root[StringDecoder2.GetString(1581079049)].GetWav());
        if (parentTree.GetChildren() == null)
        {
            return parentTree;
        }

        if (parentTree.GetChildren().Length == 1)
        {
            parentTree = parentTree.GetChildren()[0];
        }
        else
        {
            parentTree = parentTree.GetLeafNode();
        }

        return parentTree;
    }

    /// <summary>
    /// Annotations are paired by position, from 1 to the source count, and positions beyond the
    /// destination count are skipped. Only source annotations whose dictionary has 1581216574 are
    /// looked up, through their struct parent key in parentTree.
    /// </summary>
    private static IDictionary<IChannelState, Annotation> MapAnnotationParents(Page sourcePage, Page destPage, DefaultValueDictionary<int, IStreamObject> parentTree, Dictionary<int, IChannelState> mapped)
    {
        var result = new Dictionary<IChannelState, Annotation>();
        for (var index = 1; index <= sourcePage.Annotations.Count; index++)
        {
            if (index <= destPage.Annotations.Count)
            {
                Annotation destAnnotation = destPage.Annotations[index];
                Annotation sourceAnnotation = sourcePage.Annotations[index];
                if (sourceAnnotation.GetDictionary().ContainsKey(StringDecoder2.GetString(1581216574)))
                {
                    int structParent = sourceAnnotation.GetStructParent();
                    IStreamObject entry;
                    if (parentTree.TryGetValue(structParent, out entry))
                    {
                        IChannelState element = entry.GetWav();
                        if (element != null)
                        {
                            IChannelState clone = CloneElementForPage(destPage, element, mapped);
                            if (clone != null && !result.ContainsKey(clone))
                            {
                                result.Add(clone, destAnnotation);
                            }
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The result array stays aligned item by item with the source array. A HasFme item, a
    /// non-reference or a reference that cannot be cloned becomes a null at the same position. The
    /// result is empty when the page has no numeric key or the entry is missing or not an array.
    /// </summary>
    private static IMutableNodeList CollectPageParents(Page sourcePage, Page destPage, DefaultValueDictionary<int, IStreamObject> parentTree, Dictionary<int, IChannelState> mapped)
    {
        IMutableNodeList result = PdfObjectFactory.CreateArray((DocumentContext)sourcePage.ownerDocument.rawDocument.GetContext());
        if (sourcePage.rawPage.GetPageEntries().GetStructParents() == null || sourcePage.rawPage.GetPageEntries().GetStructParents().GetSm() == null)
        {
            return result;
        }

        int key = sourcePage.rawPage.GetPageEntries().GetStructParents().GetSm().IntValue();
        IStreamObject entry;
        if (!parentTree.TryGetValue(key, out entry))
        {
            return result;
        }

        IMutableNodeList elements = entry.GetSdl();
        if (elements == null)
        {
            return result;
        }

        foreach (IStreamObject element in elements.GetSnapshot())
        {
            if (element.HasFme())
            {
                result.Add(PdfObjectFactory.CreateNull());
            }
            else
            {
                IChannelState reference = element.GetWav();
                IChannelState clone = reference != null ? CloneElementForPage(destPage, reference, mapped) : null;
                if (clone != null)
                {
                    result.Add((IStreamObject)clone);
                }
                else
                {
                    result.Add(PdfObjectFactory.CreateNull());
                }
            }
        }

        return result;
    }

    /// <summary>
    /// When the root is missing or has no dictionary, a new one is created with a type, an empty
    /// tree, a counter of 0 and an empty kids array, stored as an indirect object in the catalog.
    /// Any entries still missing are then added one by one.
    /// </summary>
    private static void EnsureStructTree(Document document)
    {
        DocumentContext context = document.rawDocument.GetContext();
        if (document.rawDocument.GetContext().GetStructTreeRoot() == null || document.rawDocument.GetContext().GetStructTreeRoot().GetOsu() == null)
        {
            INamedValueMap root = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
            root.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(StringDecoder2.GetString(1580230644)));
            root.SetChild(StringDecoder2.GetString(1581079049), (IStreamObject)PdfObjectFactory.CreateAction(context));
            root.SetChild(StringDecoder2.GetString(1581158051), (IStreamObject)PdfObjectFactory.CreateNumber(0));
            root.SetChild(StringDecoder2.GetString(1580565954), (IStreamObject)PdfObjectFactory.CreateArray(context));
            IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)root);
            document.rawDocument.GetContext().GetOsu().SetChild(StringDecoder2.GetString(1580230644), (IStreamObject)reference);
        }

        INamedValueMap structRoot = document.rawDocument.GetContext().GetStructTreeRoot().GetOsu();
        if (!structRoot.ContainsKey(StringDecoder2.GetString(1581079049)))
        {
            structRoot.SetChild(StringDecoder2.GetString(1581079049), (IStreamObject)PdfObjectFactory.CreateAction(context));
        }

        if (!structRoot.ContainsKey(StringDecoder2.GetString(1581158051)))
        {
            structRoot.SetChild(StringDecoder2.GetString(1581158051), (IStreamObject)PdfObjectFactory.CreateNumber(0));
        }

        // A kids value that is not an array, such as a single reference, is replaced with an empty
        // array so that later code can append to it.
        if (!structRoot.ContainsKey(StringDecoder2.GetString(1580565954)) || structRoot[StringDecoder2.GetString(1580565954)].GetSdl() == null)
        {
            structRoot.SetChild(StringDecoder2.GetString(1580565954), (IStreamObject)PdfObjectFactory.CreateArray(context));
        }
    }

    /// <summary>
    /// Creates a new indirect element whose 1580566002 entry is 1580460022, whose 1580727666 entry
    /// is parent and whose kids array is empty. The caller has to add it to the root's kids.
    /// </summary>
    private static IChannelState CreateDocumentElement(IChannelState parent, DocumentContext context)
    {
        INamedValueMap element = PdfObjectFactory.CreateStreamDictionary(context, default(bool?));
        element.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1581031767)));
        element.SetChild(StringDecoder2.GetString(1580566002), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580460022)));
        element.SetChild(StringDecoder2.GetString(1580727666), (IStreamObject)parent);
        element.SetChild(StringDecoder2.GetString(1580565954), (IStreamObject)PdfObjectFactory.CreateArray(context));
        return PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)element);
    }

    /// <summary>
    /// Returns null when the root has no kids array. Otherwise it returns the first kid whose
    /// 1580566002 value, as text, equals 1580460022, and it creates and appends such a kid if none
    /// exists, so repeated merges reuse one element.
    /// </summary>
    private static IChannelState GetOrCreateDocumentElement(IChannelState root, DocumentContext context)
    {
        INamedValueMap dictionary = root.GetOsu();
        if (dictionary == null || (!dictionary.ContainsKey(StringDecoder2.GetString(1580565954)) || dictionary[StringDecoder2.GetString(1580565954)].GetSdl() == null))
        {
            return null;
        }

        IChannelState documentElement = null;
        IMutableNodeList kids = dictionary[StringDecoder2.GetString(1580565954)].GetSdl();
        foreach (IStreamObject kid in kids)
        {
            INamedValueMap kidDictionary = kid.GetOsu();
            if (kidDictionary != null && kidDictionary.ContainsKey(StringDecoder2.GetString(1580566002)) && kidDictionary[StringDecoder2.GetString(1580566002)].ToString() == StringDecoder2.GetString(1580460022))
            {
                documentElement = kid.GetWav();
                break;
            }
        }

        if (documentElement == null)
        {
            documentElement = CreateDocumentElement(root, context);
            kids.Add((IStreamObject)documentElement);
        }

        return documentElement;
    }

    /// <summary>
    /// Each source root kid is mapped to documentElement by MapRootKids, so merging its children
    /// into documentElement attaches them there, and the top-level source element itself is not
    /// copied.
    /// </summary>
    private static void MergeKids(Dictionary<int, IChannelState> mapped, IChannelState sourceRoot, IChannelState targetRoot, DocumentContext context, GraphCloner cloner)
    {
        INamedValueMap source = sourceRoot.GetOsu();
        if (source == null || !source.ContainsKey(StringDecoder2.GetString(1580565954)))
        {
            return;
        }

        IChannelState documentElement = GetOrCreateDocumentElement(targetRoot, context);
        if (source[StringDecoder2.GetString(1580565954)].GetSdl() != null)
        {
            foreach (IStreamObject kid in source[StringDecoder2.GetString(1580565954)].GetSdl())
            {
                IChannelState reference = kid.GetWav();
                if (reference != null)
                {
                    MergeElementKids(mapped, reference, documentElement, context, cloner);
                }
            }
        }
        else
        {
            IChannelState reference = source[StringDecoder2.GetString(1580565954)].GetWav();
            if (reference != null)
            {
                MergeElementKids(mapped, reference, documentElement, context, cloner);
            }
        }
    }

    /// <summary>
    /// Array kids are handled by AppendKids. A single reference kid is attached only when it is
    /// mapped, and the merge then recurses into its mapped counterpart. A single number or
    /// dictionary kid is ignored.
    /// </summary>
    private static void MergeElementKids(Dictionary<int, IChannelState> mapped, IChannelState source, IChannelState target, DocumentContext context, GraphCloner cloner)
    {
        INamedValueMap sourceDictionary = source.GetOsu();
        INamedValueMap targetDictionary = target.GetOsu();
        if (sourceDictionary == null || (!sourceDictionary.ContainsKey(StringDecoder2.GetString(1580565954)) || targetDictionary == null))
        {
            return;
        }

        IStreamObject kids = sourceDictionary[StringDecoder2.GetString(1580565954)];
        if (kids.HasSdl())
        {
            AppendKids(sourceDictionary, targetDictionary, mapped, context, cloner);
            return;
        }

        if (kids.HasWav())
        {
            IChannelState kid = kids.GetWav();
            IChannelState mappedKid;
            if (mapped.TryGetValue(kid.GetObjectNumber(), out mappedKid))
            {
                if (targetDictionary.ContainsKey(StringDecoder2.GetString(1580565954)) && targetDictionary[StringDecoder2.GetString(1580565954)].GetSdl() != null)
                {
                    targetDictionary[StringDecoder2.GetString(1580565954)].GetSdl().Add((IStreamObject)mappedKid);
                }
                else
                {
                    // If the target has no kids array, the single mapped kid replaces whatever
                    // value was stored under the key.
                    targetDictionary.SetChild(StringDecoder2.GetString(1580565954), (IStreamObject)mappedKid);
                }
                MergeElementKids(mapped, kid, mappedKid, context, cloner);
            }
        }
    }

    private static void AppendKids(INamedValueMap source, INamedValueMap target, Dictionary<int, IChannelState> mapped, DocumentContext context, GraphCloner cloner)
    {
        // Kids are collected before the target array is touched, and that collection recursively
        // merges each mapped kid's own children first.
        List<IStreamObject> kids = CollectMappedKids(source, mapped, context, cloner);
        IMutableNodeList targetKids;
        if (target.ContainsKey(StringDecoder2.GetString(1580565954)) && target[StringDecoder2.GetString(1580565954)].GetSdl() != null)
        {
            targetKids = target[StringDecoder2.GetString(1580565954)].GetSdl();
        }
        else
        {
            // A target with no kids, or with kids that are not an array, gets a new array, and any
            // previous value under the key is replaced.
            targetKids = PdfObjectFactory.CreateArray(context);
            target.SetChild(StringDecoder2.GetString(1580565954), (IStreamObject)targetKids);
        }

        foreach (IStreamObject kid in kids)
        {
            targetKids.Add(kid);
        }
    }

    /// <summary>
    /// References are kept only when mapped, dictionary items only when their page is mapped, and
    /// integer kids only when the page of the source element, or of its nearest ancestor that has
    /// one, is mapped.
    /// </summary>
    private static List<IStreamObject> CollectMappedKids(INamedValueMap source, Dictionary<int, IChannelState> mapped, DocumentContext context, GraphCloner cloner)
    {
        IMutableNodeList kids = source[StringDecoder2.GetString(1580565954)].GetSdl();
        var result = new List<IStreamObject>();
        foreach (IStreamObject kid in kids)
        {
            if (kid.HasWav())
            {
                AddMappedReference(mapped, context, cloner, result, kid);
                continue;
            }

            if (kid.HasOsu())
            {
                AddMappedContentItem(mapped, context, cloner, result, kid);
            }
            else if (kid.HasSm())
            {
                // FindElementPage is called once for each integer kid, starting from the source
                // element's own dictionary.
                IChannelState page = FindElementPage(source);
                if (page != null && mapped.ContainsKey(page.GetObjectNumber()))
                {
                    result.Add(kid);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Walks up through 1580727666 links until a dictionary holds a 1581033136 reference. It
    /// returns null when the chain ends, and the visited set stops the walk if a dictionary
    /// repeats.
    /// </summary>
    private static IChannelState FindElementPage(INamedValueMap element)
    {
        var visited = new HashSet<INamedValueMap>();
        while (element != null && visited.Add(element))
        {
            if (element.ContainsKey(StringDecoder2.GetString(1581033136)) && element[StringDecoder2.GetString(1581033136)].GetWav() != null)
            {
                return element[StringDecoder2.GetString(1581033136)].GetWav();
            }

            if (!element.ContainsKey(StringDecoder2.GetString(1580727666)) || element[StringDecoder2.GetString(1580727666)].GetWav() == null)
            {
                return null;
            }

            element = element[StringDecoder2.GetString(1580727666)].GetWav().GetOsu();
        }

        return null;
    }

    /// <summary>
    /// An unmapped reference is dropped together with its whole subtree. A mapped one is appended,
    /// and its children are then merged into the counterpart.
    /// </summary>
    private static void AddMappedReference(Dictionary<int, IChannelState> mapped, DocumentContext context, GraphCloner cloner, List<IStreamObject> result, IStreamObject kid)
    {
        IChannelState reference = kid.GetWav();
        IChannelState mappedReference;
        if (mapped.TryGetValue(reference.GetObjectNumber(), out mappedReference))
        {
            result.Add((IStreamObject)mappedReference);
            MergeElementKids(mapped, reference, mappedReference, context, cloner);
        }
    }

    /// <summary>
    /// Only a dictionary kid with a 1581033136 reference to a mapped page is kept. It is cloned
    /// with its page replaced by the mapped page and its 1580727666 link dropped, because null is
    /// passed as the parent.
    /// </summary>
    private static void AddMappedContentItem(Dictionary<int, IChannelState> mapped, DocumentContext context, GraphCloner cloner, List<IStreamObject> result, IStreamObject kid)
    {
        INamedValueMap dictionary = kid.GetOsu();
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581033136)))
        {
            IChannelState page = dictionary[StringDecoder2.GetString(1581033136)].GetWav();
            if (page != null)
            {
                IChannelState mappedPage;
                if (mapped.TryGetValue(page.GetObjectNumber(), out mappedPage))
                {
                    INamedValueMap copy = CloneElementDictionary(mappedPage, null, dictionary, context, cloner);
                    result.Add((IStreamObject)copy);
                }
            }
        }
    }

    /// <summary>
    /// Climbs from element through 1580727666 links until an object number in mapped is found,
    /// pushing each unmapped element on the way. Example: E, then P, then a mapped G gives [P, E],
    /// nearest to G first, and mappedAncestor is G's counterpart. If element is already mapped, the
    /// result is empty and mappedAncestor is set; a repeated number or a broken chain gives an
    /// empty array and null.
    /// </summary>
    private static IChannelState[] GetUnmappedAncestors(IChannelState element, Dictionary<int, IChannelState> mapped, out IChannelState mappedAncestor)
    {
        var stack = new Stack<IChannelState>();
        var visited = new HashSet<int>();
        IChannelState current = element;
        while (!mapped.TryGetValue(current.GetObjectNumber(), out mappedAncestor))
        {
            if (!visited.Add(current.GetObjectNumber()))
            {
                mappedAncestor = null;
                return EmptyReferences;
            }

            stack.Push(current);
            INamedValueMap dictionary = current.GetOsu();
            if (dictionary == null || !dictionary.ContainsKey(StringDecoder2.GetString(1580727666)) || dictionary[StringDecoder2.GetString(1580727666)].GetWav() == null)
            {
                mappedAncestor = null;
                return EmptyReferences;
            }

            current = dictionary[StringDecoder2.GetString(1580727666)].GetWav();
        }

        return stack.ToArray();
    }

    /// <summary>
    /// Clones the unmapped ancestors from the top down, linking each clone to the one made before
    /// it. Each clone is added to mapped so later calls reuse it. The result is the clone of
    /// element, its existing counterpart, or null.
    /// </summary>
    private static IChannelState CloneElementForPage(Page page, IChannelState element, Dictionary<int, IChannelState> mapped)
    {
        IChannelState parent;
        foreach (IChannelState ancestor in GetUnmappedAncestors(element, mapped, out parent))
        {
            INamedValueMap dictionary = ancestor.GetOsu();
            // Each clone takes the destination page as its 1581033136 value and the previous
            // clone, or the mapped ancestor, as its parent.
            INamedValueMap copy = CloneElementDictionary((IChannelState)page.rawPage, parent, dictionary, (DocumentContext)page.rawPage, page.ownerDocument.GetGraphCloner());
            int objectNumber = page.rawPage.GetObjectTable().AllocateObjectNumber();
            IChannelState clone = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)page.rawPage, objectNumber, 0, (IStreamObject)copy);
            mapped.Add(ancestor.GetObjectNumber(), clone);
            parent = clone;
        }

        return parent;
    }

    /// <summary>
    /// Builds a new DictionaryNode. The 1580727666 link is set to parent, or dropped when parent is
    /// null. The 1581033136 entry is set to page. A 1580565954 value is kept only when it is a
    /// number, because array and reference children are attached later by the MergeKids pass. Every
    /// other entry is copied through the GraphCloner.
    /// </summary>
    private static INamedValueMap CloneElementDictionary(IChannelState page, IChannelState parent, INamedValueMap source, DocumentContext context, GraphCloner cloner)
    {
        INamedValueMap copy = new DictionaryNode(context);
        foreach (string key in source.Keys())
        {
            if (key == StringDecoder2.GetString(1580727666))
            {
                if (parent != null)
                {
                    copy.SetChild(StringDecoder2.GetString(1580727666), (IStreamObject)parent);
                }
            }
            else if (key == StringDecoder2.GetString(1580565954))
            {
                if (source[key].GetSm() != null)
                {
                    copy.SetChild(key, source[key]);
                }
            }
            else if (key == StringDecoder2.GetString(1581033136))
            {
                copy.SetChild(StringDecoder2.GetString(1581033136), (IStreamObject)page);
            }
            else
            {
                copy.SetChild(key, cloner.Copy(source[key]));
            }
        }

        return copy;
    }
}
