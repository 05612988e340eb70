/*
 * Merges the document-level extras that travel with pages when PDF documents are concatenated:
 * named-destination name trees, other name trees, outlines and page labels. It also drives the
 * concatenation loop. Name trees are walked recursively and their name/value pairs are cloned
 * through the shared GraphCloner into a flat leaf array in the target, with optional renames
 * applied. Page-label number trees are shifted by the target's starting page so that copied labels
 * land on the appended pages. Concatenation appends sources one by one, and when disk buffering is
 * on it periodically saves and reopens the target, rebuilding the shared ConcatenationState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Facades
{
    public sealed partial class PdfFileEditor : IContextStore
    {
        /// <summary>
        /// Reads source as alternating name/value pairs and inserts each pair into target. Each
        /// name is mapped through renames when it has an entry there. If source has an odd count,
        /// the last name gets a null value. The insert position found for one pair is passed to
        /// FindInsertIndex for the next one.
        /// </summary>
        private void CopyNameTreeEntries(IMutableNodeList source, IMutableNodeList target, GraphCloner cloner, Dictionary<string, string> renames)
        {
            int index = 0;
            string name;
            int insertAt = 0;

            while (index < source.GetCount())
            {
                name = GetStringAt(source, index);

                if (renames != null)
                {
                    string renamed;
                    if (name != null && renames.TryGetValue(name, out renamed))
                    {
                        name = renamed;
                    }
                }

                // The value is cloned through the shared cloner, so target gets its own copy and
                // not an object owned by the source document.
                IStreamObject value = null;
                if (index + 1 < source.GetCount())
                    value = cloner.Copy(source[index + 1]);

                insertAt = FindInsertIndex(target, name, insertAt);

                // A position past the end means the pair is appended. Otherwise the name goes in
                // first and its value directly after it, keeping target in name/value order.
                if (insertAt > target.GetCount())
                {
                    target.Add(new EncodedText2(target, name));
                    target.Add(value);
                }
                else
                {
                    target.Insert(new EncodedText2(target, name), insertAt);
                    if (value != null)
                        target.Insert(value, insertAt + 1);
                }

                index += 2;
            }
        }

        /// <summary>
        /// Returns the existing value under key, which may still be an indirect entry. A new child
        /// is made only when create is true: a DictionaryNode or JsonArrayNode, registered under
        /// the next object id with generation 0 and stored in parent by reference. The caller gets
        /// the direct new object back, so it can be filled in straight away.
        /// </summary>
        private IStreamObject GetOrCreateChild(DocumentContext context, INamedValueMap parent, string key, System.Type childType, bool create)
        {
            IStreamObject child = null;

            if (!parent.ContainsKey(key))
            {
                if (create)
                {
                    if (childType == typeof(INamedValueMap))
                        child = new DictionaryNode(context);
                    if (childType == typeof(IMutableNodeList))
                        child = new JsonArrayNode(context);

                    if (create)
                    {
                        IStreamObject reference = new LazyPdfObject(context, context.GetRegistry().NextObjectId(), 0, child);
                        parent.AddChild(key, reference);
                    }
                }
            }
            else
                child = parent[key];

            return child;
        }

        /// <summary>
        /// Walks every key but the last as a dictionary, creating missing levels when create is
        /// true, and returns null as soon as a level is missing or is not a map. The last key is
        /// resolved with childType. Callers that only read pass a null context, because context is
        /// used only when a child is created.
        /// </summary>
        private IStreamObject GetOrCreatePath(DocumentContext context, INamedValueMap parent, string[] path, System.Type childType, bool create)
        {
            int level;
            IStreamObject node;

            for (level = 0; level < path.Length - 1; level++)
            {
                node = GetOrCreateChild(context, parent, path[level], typeof(INamedValueMap), create);

                if (node == null)
                    return null;
                parent = node.GetMap();

                if (parent == null)
                    return null;
            }

            return GetOrCreateChild(context, parent, path[path.Length - 1], childType, create);
        }

        /// <summary>
        /// Copies every pair found in a name-tree node and its descendants. A node holding the flat
        /// pair array is treated as a leaf, and its kids array is not read. Otherwise each kid that
        /// is a dictionary is visited in array order, which keeps leaves in tree order.
        /// </summary>
        private void CopyNameTreeNodes(INamedValueMap node, IMutableNodeList target, GraphCloner cloner, Dictionary<string, string> renames)
        {
            if (node.ContainsKey(MessageLookup.GetString(1580230524)))
                CopyNameTreeEntries(node[MessageLookup.GetString(1580230524)].GetSdl(), target, cloner, renames);
            else
            {
                IStreamObject kid;

                if (node.ContainsKey(MessageLookup.GetString(1580231742)))
                {
                    IMutableNodeList kids = node[MessageLookup.GetString(1580231742)].GetSdl();

                    foreach (IStreamObject item in kids)
                    {
                        kid = item;

                        if (kid.GetMap() != null)
                            CopyNameTreeNodes(kid.GetMap(), target, cloner, renames);
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the source's name tree at the two-key path under the catalog. If none is found,
        /// it falls back to a dictionary stored directly under the catalog. Both branches write
        /// into the same flat array three keys deep in the target catalog, which is created on
        /// demand.
        /// </summary>
        private void CopyDestinationNames(Document source, Document target, GraphCloner cloner, Dictionary<string, string> renames)
        {
            INamedValueMap sourceCatalog = source.rawDocument.GetCatalog().GetMap();
            INamedValueMap targetCatalog = target.rawDocument.GetCatalog().GetMap();

            DocumentContext context = targetCatalog;

            INamedValueMap sourceDests = null;
            var found = GetOrCreatePath(null, sourceCatalog, new string[] { MessageLookup.GetString(1580230524), MessageLookup.GetString(1580230512) }, typeof(INamedValueMap), false);
            if (found != null)
                sourceDests = found.GetMap();

            if (sourceDests != null)
            {
                // With create true the path is built if it is missing, so GetSdl is called on the
                // result without a null check.
                IMutableNodeList targetNames = GetOrCreatePath(context, targetCatalog, new string[] { MessageLookup.GetString(1580230524), MessageLookup.GetString(1580230512),
                    MessageLookup.GetString(1580230524) }, typeof(IMutableNodeList), true).GetSdl();

                CopyNameTreeNodes(sourceDests, targetNames, cloner, renames);
                // Returning here means a source that has a name tree never also copies the
                // catalog-level dictionary.
                return;
            }

            if (sourceCatalog.ContainsKey(MessageLookup.GetString(1580230512)))
            {
                IStreamObject dests = sourceCatalog[MessageLookup.GetString(1580230512)];
                if (dests.GetMap() != null)
                {
                    IMutableNodeList targetNames = GetOrCreatePath(context, targetCatalog, new string[] { MessageLookup.GetString(1580230524), MessageLookup.GetString(1580230512),
                    MessageLookup.GetString(1580230524) }, typeof(IMutableNodeList), true).GetSdl();

                    INamedValueMap destMap = dests.GetMap();
                    // Builds a new dictionary with renamed keys and leaves the source map
                    // unchanged. Keys without a rename keep their own name and value.
                    if (renames != null)
                    {
                        INamedValueMap renamedMap = PdfObjectFactory.CreateStreamDictionary(ServiceContainer4.GetInstance(), null);
                        foreach (string destName in destMap.Keys())
                        {
                            string renamed;
                            renamedMap.AddChild(renames.TryGetValue(destName, out renamed) ? renamed : destName, destMap[destName]);
                        }
                        destMap = renamedMap;
                    }

                    InsertSortedEntries(destMap, targetNames, cloner);
                }
            }
        }

        /// <summary>
        /// Same as the name-tree branch of CopyDestinationNames, but under a caller-supplied key.
        /// Nothing happens when the source has no dictionary at that path.
        /// </summary>
        private void CopyNamesUnderKey(Document source, Document target, GraphCloner cloner, string key, Dictionary<string, string> renames)
        {
            INamedValueMap sourceCatalog = source.rawDocument.GetCatalog().GetMap();
            INamedValueMap targetCatalog = target.rawDocument.GetCatalog().GetMap();
            DocumentContext context = targetCatalog;

            INamedValueMap sourceTree = null;
            var found = GetOrCreatePath(null, sourceCatalog, new string[] { MessageLookup.GetString(1580230524), key }, typeof(INamedValueMap),
                false);
            if (found != null) sourceTree = found.GetMap();

            if (sourceTree != null)
            {
                IMutableNodeList targetNames = GetOrCreatePath(context, targetCatalog, new string[] { MessageLookup.GetString(1580230524),
                key, MessageLookup.GetString(1580230524) }, typeof(IMutableNodeList), true).GetSdl();

                CopyNameTreeNodes(sourceTree, targetNames, cloner, renames);
            }
        }

        /// <summary>
        /// Copies the name tree under one fixed key without renames.
        /// </summary>
        private void CopyDestinationsRoot(Document source, Document target, GraphCloner cloner)
        {
            string key = MessageLookup.GetString(1581218486);
            CopyNamesUnderKey(source, target, cloner, key, null);
        }

        /// <summary>
        /// Returns the first outline the collection enumerates whose title is exactly equal
        /// (ordinal string equality), or null.
        /// </summary>
        static OutlineItemCollection FindOutlineByTitle(OutlineCollection outlines, string title)
        {
            foreach (OutlineItemCollection oic in outlines)
            {
                if (oic.Title == title)
                {
                    return oic;
                }
            }

            return null;
        }

        /// <summary>
        /// Compares two leaf values only when both offer the same view. The GetEpg views are
        /// compared by ReadToken, the GetYuv views by their text, and numbers within 0.00001, so
        /// 1.000001 equals 1.000005. Every other pairing, mixed kinds included, returns false.
        /// </summary>
        static bool AreDestinationsEqual(IStreamObject first, IStreamObject second)
        {
            if (first.GetEpg() != null && second.GetEpg() != null)
            {
                return first.GetEpg().ReadToken().
                    Equals(second.GetEpg().ReadToken());
            }
            else
            {
                if (first.GetYuv() != null && second.GetYuv() != null)
                {
                    return first.GetYuv().ToString().Equals(second.GetYuv().ToString());
                }
                else
                {
                    if (first.GetSm() != null && second.GetSm() != null)
                    {
                        return Math.Abs(first.GetSm().DoubleValue() -
                            second.GetSm().DoubleValue()) < 0.00001;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Two maps match only when both are non-null, have the same number of keys, and every key
        /// of first has a value in second that AreDestinationsEqual accepts. A nested dictionary or
        /// array value therefore makes them unequal.
        /// </summary>
        static bool AreDictionariesEqual(INamedValueMap first, INamedValueMap second)
        {
            string key;
            IStreamObject firstValue, secondValue;
            if (first != null && second != null)
            {
                if (first.Keys().Count != second.Keys().Count)
                    return false;

                foreach (string item in first.Keys())
                {
                    key = item;

                    IStreamObject left = first[key];
                    firstValue = left;

                    IStreamObject right = second[key];
                    secondValue = right;

                    if (firstValue == null || secondValue == null)
                        return false;

                    if (!AreDestinationsEqual(firstValue, secondValue))
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Two outlines count as equal when the dictionaries under one fixed key of their engine
        /// dictionaries match. A missing entry on either side means not equal.
        /// </summary>
        static bool AreOutlinesEqual(OutlineItemCollection first, OutlineItemCollection second)
        {
            IStreamObject firstAction = first.engineObject.GetMap()[MessageLookup.GetString(1580727373)];
            IStreamObject secondAction = second.engineObject.GetMap()[MessageLookup.GetString(1580727373)];
            if (firstAction == null || secondAction == null)
                return false;
            return AreDictionariesEqual(firstAction.GetMap(), secondAction.GetMap());
        }

        /// <summary>
        /// Rewrites named destinations in an outline item and its descendants so they follow
        /// renames. Inside the action dictionary the name entry is rewritten as EncodedText2 even
        /// when no rename applies. The item's own entry is changed only when a rename exists,
        /// keeping its name or text form.
        /// </summary>
        private void RenameOutlineDestinations(OutlineItemCollection item, List<int> visited, Dictionary<string, string> renames)
        {
            if (item.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1580727373))
                && item.GetEngineDictionary()[MessageLookup.GetString(1580727373)].GetMap() != null)
            {
                INamedValueMap action = item.GetEngineDictionary()[MessageLookup.GetString(1580727373)].GetMap();
                if (action.ContainsKey(MessageLookup.GetString(1580717241)))
                {
                    {
                        DraneZo.Annotations.NamedDestination destination =
                            DestinationConverter.ToAppointment(action[MessageLookup.GetString(1580717241)]) as DraneZo.Annotations.NamedDestination;
                        if (destination != null)
                        {
                            string name = destination.Name;

                            if (renames != null)
                            {
                                string renamed;
                                if (renames.TryGetValue(name, out renamed))
                                {
                                    name = renamed;
                                }
                            }

                            IStreamObject nameObject = new EncodedText2(action, name);
                            action.AddChild(MessageLookup.GetString(1580717241), nameObject);
                        }
                    }
                }
            }

            if (item.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1580231987)))
            {
                DraneZo.Annotations.NamedDestination destination =
                    DestinationConverter.ToAppointment(item.GetEngineDictionary()[MessageLookup.GetString(1580231987)])
                    as DraneZo.Annotations.NamedDestination;
                string renamed;
                if (destination != null && renames != null && renames.TryGetValue(destination.Name, out renamed))
                {
                    if (destination.GetNameObject() is INamedValue)
                        item.GetEngineDictionary().AddChild(MessageLookup.GetString(1580231987),
                            PdfObjectFactory.CreateName(renamed));
                    else if (destination.GetNameObject() is ITextCursor)
                        item.GetEngineDictionary().AddChild(MessageLookup.GetString(1580231987),
                            PdfObjectFactory.CreateStringObjectFromText(renamed, item.engineObject));
                }
            }

            // Object ids already seen stop recursion, so an outline tree with a cycle or shared
            // item ends instead of recursing forever. The current item's entries are still
            // rewritten before this check.
            if (visited.Contains(item.engineObject.GetObjectId()))
                return;

            visited.Add(item.engineObject.GetObjectId());

            foreach (OutlineItemCollection child in item)
            {
                RenameOutlineDestinations(child, visited, renames);
            }
        }

        /// <summary>
        /// Runs only when the source catalog has its outline key and the source outlines are not
        /// empty. Copies are made through OutlineCopier with the same cloner, so their references
        /// point at cloned objects.
        /// </summary>
        private void MergeOutlines(Document source, Document target, GraphCloner cloner, Dictionary<string, string> renames)
        {
            if (source.rawDocument.GetCatalog().GetMap().
                ContainsKey(MessageLookup.GetString(1580205862)) && !source.Outlines.IsEmpty())
            {
                try
                {
                    // The target outlines are loaded before any item is added to them.
                    target.Outlines.EnsureLoaded();
                    foreach (OutlineItemCollection oic in new OutlineCopier(cloner, target).CopyOutlines(source.Outlines))
                    {
                        bool addOutline = true;

                        string title = oic.Title;

                        // With MergeDuplicateOutlines on, a copy is dropped when a target outline
                        // with the same title also has an equal action dictionary. A title match
                        // alone does not drop it.
                        if (MergeDuplicateOutlines)
                        {
                            OutlineItemCollection existing = FindOutlineByTitle(target.Outlines, title);
                            if (existing != null)
                            {
                                addOutline = !AreOutlinesEqual(oic, existing);
                            }
                        }

                        if (addOutline)
                        {
                            // Renaming runs on the copy just before it is added, with a fresh
                            // visited list per top-level item.
                            RenameOutlineDestinations(oic, new List<int>(), renames);

                            target.Outlines.AddItem(oic, false);
                        }
                    }
                    // Commit runs once, after all items are added. An exception anywhere above is
                    // caught here, so it skips Commit and never reaches the caller.
                    target.Outlines.Commit();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Turns a flat labels dictionary into one with a kids array holding one leaf. The existing
        /// pair array moves into the leaf, which also gets limits from TryGetNumberRange when the
        /// array is not empty. The flat entry is removed last. Nothing changes if a kids entry
        /// already exists.
        /// </summary>
        private void ConvertLabelRanges(INamedValueMap labels)
        {
            if (labels.ContainsKey(MessageLookup.GetString(1580231742)))
                return;

            IMutableNodeList kids;
            INamedValueMap leaf;
            IMutableNodeList nums = labels[MessageLookup.GetString(1581180141)].GetSdl();
            kids = PdfObjectFactory.CreateArray(labels);
            leaf = PdfObjectFactory.CreateStreamDictionary(labels, null);

            int highest, lowest;

            if (TryGetNumberRange(nums, out highest, out lowest))
            {
                IMutableNodeList limits = PdfObjectFactory.CreateArray(kids);
                limits.Add(new NumericValue4(lowest));
                limits.Add(new NumericValue4(highest));
                leaf.SetChild(MessageLookup.GetString(1581169937), limits);
            }
            leaf.SetChild(MessageLookup.GetString(1581180141), nums);
            kids.Add(leaf);
            labels.SetChild(MessageLookup.GetString(1580231742), kids);
            labels.RemoveChild(MessageLookup.GetString(1581180141));
        }

        /// <summary>
        /// Handles three cases: only the target has labels, both use flat pair arrays, or the
        /// source uses kids. If neither document has labels there is nothing to extend, so it
        /// returns early. startPage is the target index of the first appended page.
        /// </summary>
        private void MergePageLabels(Document source, Document target, int pageCount, int startPage, GraphCloner cloner)
        {
            bool sourceHasLabels = source.rawDocument.GetCatalog().GetMap().ContainsKey(MessageLookup.GetString(1581091451));
            bool targetHasLabels = target.rawDocument.GetCatalog().GetMap().ContainsKey(MessageLookup.GetString(1581091451));

            if (!sourceHasLabels && !targetHasLabels)
                return;

            PageLabelCollection labels = target.PageLabels;
            labels.EnsureLoaded();

            // When the source has no labels, pageCount entries are added, starting at startPage,
            // each cloned from the target's last label. This keeps the target's last numbering
            // style going over the appended pages.
            if (!sourceHasLabels)
            {
                if (labels.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1581180141)))
                {
                    IMutableNodeList nums = labels.GetEngineDictionary()[MessageLookup.GetString(1581180141)].GetSdl();
                    CopyPageLabelRange(pageCount, startPage, nums, nums[nums.GetCount() - 1], cloner);
                }
                else
                {
                    // The target here is stored with kids, so a new leaf with its own pair array
                    // and limits is appended to the kids array. No leaf is added when the target
                    // has no labelled pages.
                    int[] pages = labels.GetPages();

                    if (pages.Length != 0)
                    {
                        PageLabel lastLabel = labels.GetLabel(pages[pages.Length - 1]);

                        IMutableNodeList kids = labels.GetEngineDictionary()[MessageLookup.GetString(1580231742)].GetSdl();
                        INamedValueMap leaf = new DictionaryNode(kids);
                        IMutableNodeList nums = new JsonArrayNode(kids);

                        CopyPageLabelRange(pageCount, startPage, nums, lastLabel.GetEngineObject(), cloner);

                        int highest, lowest;
                        if (TryGetNumberRange(nums, out highest, out lowest))
                        {
                            IMutableNodeList limits = new JsonArrayNode(kids);
                            limits.Add(new NumericValue4(lowest));
                            limits.Add(new NumericValue4(highest));
                            leaf.SetChild(MessageLookup.GetString(1581169937), limits);
                        }

                        leaf.SetChild(MessageLookup.GetString(1581180141), nums);

                        kids.Add(leaf);
                    }
                }

                return;
            }

            // When both sides store flat arrays, the source pairs are appended with their page
            // numbers shifted by startPage.
            if (source.PageLabels.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1581180141))
                && labels.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1581180141)))
            {
                IMutableNodeList targetNums = labels.GetEngineDictionary()[MessageLookup.GetString(1581180141)].GetSdl();
                CopyLabelPrefixes(source.PageLabels.GetEngineDictionary()[MessageLookup.GetString(1581180141)].GetSdl(),
                    targetNums, cloner, startPage);
                return;
            }

            // A kids-based source needs a kids-based target, so a flat target is converted first.
            // Then cloned, shifted source kids are appended.
            if (source.PageLabels.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1580231742)))
            {
                if (!labels.GetEngineDictionary().ContainsKey(MessageLookup.GetString(1580231742)))
                    ConvertLabelRanges(labels.GetEngineDictionary());

                IStreamObject sourceKids = source.PageLabels.GetEngineDictionary()[MessageLookup.GetString(1580231742)];
                IStreamObject targetKids = labels.GetEngineDictionary()[MessageLookup.GetString(1580231742)];
                CopyPageLabelKids(sourceKids, targetKids, cloner, startPage);
            }
        }

        /// <summary>
        /// Scans the page numbers at even indexes. For example, [4, L, 0, L, 9, L] gives lowest 0
        /// and highest 9. It returns false for an empty array, and the out values are then
        /// Int32.MaxValue and Int32.MinValue.
        /// </summary>
        private static bool TryGetNumberRange(IMutableNodeList nums, out int highest, out int lowest)
        {
            lowest = Int32.MaxValue;
            highest = Int32.MinValue;

            int index;
            int pageNumber;
            if (nums.GetCount() == 0)
                return false;

            for (index = 0; index < nums.GetCount(); index += 2)
            {
                IStreamObject entry = nums[index];
                INumericValue number = entry.GetSm();

                pageNumber = number.IntValue();

                if (pageNumber > highest)
                    highest = pageNumber;
                if (pageNumber < lowest)
                    lowest = pageNumber;
            }

            return true;
        }

        /// <summary>
        /// Clones the source kids and wraps them in a temporary dictionary so OffsetPageLabels can
        /// shift them as one intermediate node. The holder has no limits entry, so only the kids
        /// themselves change. The shifted kids are then appended to the target's kids array.
        /// </summary>
        private void CopyPageLabelKids(IStreamObject source, IStreamObject target, GraphCloner cloner, int offset)
        {
            IMutableNodeList kids = cloner.Copy(source).GetSdl();
            INamedValueMap holder = PdfObjectFactory.CreateStreamDictionary(ServiceContainer4.GetInstance(), null);

            holder.SetChild(MessageLookup.GetString(1580231742), kids);
            OffsetPageLabels(holder, offset);

            IMutableNodeList targetKids = target.GetSdl();

            foreach (IStreamObject kid in kids)
            {
                targetKids.Add(kid);
            }
        }

        /// <summary>
        /// Appends one pair per page from start to start+count-1, each label cloned from the
        /// previous one. For example, with count 2 and start 5, it adds 5 then 6. A label whose
        /// text entry equals the page index is set to the next page number as text. Otherwise a
        /// numeric entry has its value set to the next page number.
        /// </summary>
        static void CopyPageLabelRange(int count, int start, IMutableNodeList nums, IStreamObject template, GraphCloner cloner)
        {
            for (int k = 0; k < count; k++)
            {
                int pageIndex = start + k;

                int nextPage = pageIndex + 1;

                nums.Add(PdfObjectFactory.CreateNumber(pageIndex));
                INamedValueMap label = cloner.Copy(template).GetMap();
                if (label.ContainsKey(MessageLookup.GetString(1580727666))
                    && label[MessageLookup.GetString(1580727666)].ToString() == pageIndex.ToString())
                {
                    label.AddChild(MessageLookup.GetString(1580727666), PdfObjectFactory.CreateStringObjectFromText(nextPage.ToString(), nums));
                }
                else if (label.ContainsKey(MessageLookup.GetString(1581035316)))
                {
                    label[MessageLookup.GetString(1581035316)].GetSm().SetPrecision(nextPage);
                }
                nums.Add(label);
                // The next page clones this updated label, so each copy starts from the previous
                // page's values.
                template = label;
            }
        }

        /// <summary>
        /// Page numbers are shifted by offset, and every other entry is cloned. With offset 3, [0,
        /// A, 2, B] is appended as [3, A', 5, B'].
        /// </summary>
        static void CopyLabelPrefixes(IMutableNodeList source, IMutableNodeList target, GraphCloner cloner, int offset)
        {
            foreach (IStreamObject item in source)
            {
                IStreamObject entry = item;

                INumericValue number = entry.GetSm();

                if (number != null)
                    target.Add(PdfObjectFactory.CreateNumber(offset + number.IntValue()));
                else
                    target.Add(cloner.Copy(entry));
            }
        }

        /// <summary>
        /// Replaces the target catalog's labels entry with a clone of the source's, discarding any
        /// labels the target had.
        /// </summary>
        private void CopyPageLabelsEntry(Document source, Document target, GraphCloner cloner)
        {
            INamedValueMap sourceCatalog = source.rawDocument.GetCatalog().GetMap();
            if (!sourceCatalog.ContainsKey(MessageLookup.GetString(1581091451)))
                return;

            IStreamObject copy = cloner.Copy(sourceCatalog[MessageLookup.GetString(1581091451)]);

            target.rawDocument.GetCatalog().GetMap().
                SetChild(MessageLookup.GetString(1581091451), copy);
        }

        /// <summary>
        /// Shifts every page number in a label number tree by offset, recursing through kids. In a
        /// leaf with offset 10, page 0 becomes 10. A text entry equal to "1" (the old page plus
        /// one) becomes "11". A numeric entry grows by 10. The leaf's existing limits are shifted
        /// too, or computed from the shifted numbers if it has none.
        /// </summary>
        private void OffsetPageLabels(INamedValueMap node, int offset)
        {
            if (!node.ContainsKey(MessageLookup.GetString(1580231742)))
            {
                int index;
                IMutableNodeList nums = node[MessageLookup.GetString(1581180141)].GetSdl();

                for (index = 0; index < nums.GetCount(); index += 2)
                {
                    int page = nums[index].GetSm().IntValue();

                    int shiftedPage = page + offset;

                    nums[index] = new NumericValue4(shiftedPage);

                    INamedValueMap label = nums[index + 1].GetMap();
                    if (label.ContainsKey(MessageLookup.GetString(1580727666)))
                    {
                        int nextPage = page + 1;
                        if (label[MessageLookup.GetString(1580727666)].ToString() == nextPage.ToString())
                        {
                            label.AddChild(MessageLookup.GetString(1580727666),
                                PdfObjectFactory.CreateStringObjectFromText((shiftedPage + 1).ToString(), nums));
                        }
                    }

                    if (label.ContainsKey(MessageLookup.GetString(1581035316)))
                    {
                        INumericValue startValue = label[MessageLookup.GetString(1581035316)].GetSm();
                        startValue.SetPrecision(startValue.Precision() + offset);
                    }
                }

                if (node.ContainsKey(MessageLookup.GetString(1581169937)))
                {
                    IMutableNodeList limits = node[MessageLookup.GetString(1581169937)].GetSdl();
                    limits[0] = new NumericValue4(limits[0].GetSm().IntValue() + offset);
                    limits[1] = new NumericValue4(limits[1].GetSm().IntValue() + offset);
                }
                else
                {
                    int highest, lowest;
                    if (TryGetNumberRange(nums, out highest, out lowest))
                    {
                        IMutableNodeList limits = PdfObjectFactory.CreateArray(nums);
                        limits.Add(new NumericValue4(lowest));
                        limits.Add(new NumericValue4(highest));
                        node.SetChild(MessageLookup.GetString(1581169937), limits);
                    }
                }
            }
            else
            {
                // In an intermediate node the limits shift by the same offset, since every
                // descendant page moves equally. Then each kid is handled recursively.
                int index;
                IMutableNodeList kids = node[MessageLookup.GetString(1580231742)].GetSdl();
                if (node.ContainsKey(MessageLookup.GetString(1581169937)))
                {
                    IMutableNodeList limits = node[MessageLookup.GetString(1581169937)].GetSdl();
                    limits[0] = new NumericValue4(limits[0].GetSm().IntValue() + offset);
                    limits[1] = new NumericValue4(limits[1].GetSm().IntValue() + offset);
                }
                for (index = 0; index < kids.GetCount(); index++)
                {
                    OffsetPageLabels(kids[index].GetMap(), offset);
                }
            }
        }

        /// <summary>
        /// Appends every non-null source to target in order, disposing each source and clearing its
        /// slot once it is used. Null entries are skipped before the packet counter moves, so they
        /// do not count toward a flush.
        /// </summary>
        private void ConcatenateDocuments(Document[] sources, ref Document target)
        {
            int i;
            Document source;
            int k;

            FormFieldMerger merger = null;
            if (keepObjectStreams)
                merger = new FormFieldMerger(target.rawDocument.GetCatalog().
                    GetMap(), new PageContentCleaner());
            ConcatenationState state = new ConcatenationState(target, GetPageRotation(target), merger);

            int packetSizecurr = ConcatenationPacketSize;
            corruptedItems = null;

            for (i = 0; i < sources.Length; i++)
            {
                source = sources[i];

                if (source == null)
                    continue;

                --packetSizecurr;

                // With disk buffering on and a packet size of 2, flushes happen before sources 2
                // and 5. Target is replaced by the reopened file, and slots before i are cleared
                // because their pages are already saved.
                if (UseDiskBuffer && packetSizecurr < 0)
                {
                    packetSizecurr = ConcatenationPacketSize;
                    FlushConcatenationBuffer(state, ref target);

                    for (k = 0; k < i; k++)
                        sources[k] = null;
                }

                AppendSourcePages(target, source, state, i);

                source.rawDocument.GetCatalog().GetRegistry().ClearCache();
                source.FreeMemory();
                source.Dispose();

                sources[i] = null;

                // Without disk buffering, the shared resource registry is cleared and a full
                // collection is forced once memory passes the given threshold.
                if (!UseDiskBuffer && CommonHelpers.IsMemoryAboveThreshold(2000000000))
                {
                    ResourceRegistry.GetShared().Clear();
                    CommonHelpers.ForceFullCollection();
                }
            }

            // Form events are bound and layer references remapped once, after all pages are in
            // place. Then the page tree is rebuilt as a balanced tree.
            state.FormSync.BindFormEvents();
            if (state.LayerEntries.Count > 0)
            {
                RemapLayerReferences(target, state.LayerEntries);
            }

            target.PageNodesToBalancedTree(10);
        }

        /// <summary>
        /// Same loop as the Document[] overload, but each path is opened, appended and released
        /// inside AppendSourcePages. Every index counts toward the packet, because the open happens
        /// later.
        /// </summary>
        private void ConcatenateDocuments(String[] paths, ref Document target)
        {
            int i;
            int k;

            FormFieldMerger merger = null;
            if (keepObjectStreams)
                merger = new FormFieldMerger(target.rawDocument.GetCatalog().
                    GetMap(), new PageContentCleaner());
            ConcatenationState state = new ConcatenationState(target, GetPageRotation(target), merger);

            int packetSizecurr = ConcatenationPacketSize;
            corruptedItems = null;

            for (i = 0; i < paths.Length; i++)
            {
                --packetSizecurr;

                if (UseDiskBuffer && packetSizecurr < 0)
                {
                    packetSizecurr = ConcatenationPacketSize;
                    FlushConcatenationBuffer(state, ref target);

                    for (k = 0; k < i; k++)
                        paths[k] = null;
                }

                AppendSourcePages(target, paths, state, i);

                if (!UseDiskBuffer && CommonHelpers.IsMemoryAboveThreshold(2000000000))
                {
                    ResourceRegistry.GetShared().Clear();
                    CommonHelpers.ForceFullCollection();
                }
            }

            state.FormSync.BindFormEvents();
            if (state.LayerEntries.Count > 0)
            {
                RemapLayerReferences(target, state.LayerEntries);
            }

            target.PageNodesToBalancedTree(10);
        }

        /// <summary>
        /// Saves the target as it stands and reopens it from the disk buffer file, then rebuilds
        /// the state. Form binding and layer remapping run before the save so the saved file
        /// already has them. The first flush writes to the buffer path. Later flushes save into the
        /// stream that is already open on that file.
        /// </summary>
        private void FlushConcatenationBuffer(ConcatenationState state, ref Document target)
        {
            if (diskStream == null)
            {
                state.FormSync.BindFormEvents();
                if (state.LayerEntries.Count > 0)
                    RemapLayerReferences(target, state.LayerEntries);
                target.Save(GetDiskBufferPath());
                target.rawDocument.GetCatalog().GetRegistry().ClearCache();
                target.FreeMemory();
                target.Dispose();
            }
            else
            {
                state.FormSync.BindFormEvents();

                if (state.LayerEntries.Count > 0)
                    RemapLayerReferences(target, state.LayerEntries);

                target.Save();

                target.rawDocument.GetCatalog().GetRegistry().ClearCache();
                target.FreeMemory();
                target.Dispose();

                diskStream.Dispose();
            }
            target = null;
            diskStream = null;

            // After Reset, every state member that pointed into the disposed document is recreated
            // for the reopened one. The field merger is recreated only when keepObjectStreams is
            // set.
            state.Reset();

            ResourceRegistry.GetShared().Clear();
            CommonHelpers.CollectIfAboveThreshold(2000000000);

            diskStream = new FileStream(GetDiskBufferPath(), FileMode.Open, FileAccess.ReadWrite);
            target = new Document(diskStream);

            state.Catalog = target.rawDocument.GetCatalog();
            state.Rotation = GetPageRotation(target);
            state.FormSync = new XfaFormSync(target);
            state.LayerEntries = new DefaultValueDictionary<string, PageLayerEntry>();
            state.PageIndexes = new Dictionary<string, int>();

            if (keepObjectStreams)
                state.FieldMerger = new FormFieldMerger(target.rawDocument.GetCatalog().
                    GetMap(), new PageContentCleaner());
        }

        /// <summary>
        /// Copies the source page tree into the target context through the cloner and attaches the
        /// copy under parent. The attached node is returned.
        /// </summary>
        private IElementNode AddPageResource(PageCollection pages, GraphCloner cloner, DocumentContext context, ITreeNavigator parent)
        {
            IElementNode element = ((PageTreeNode)pages.pageTree).CopyPages(context, cloner);
            ((PageTreeNode)parent).AttachChild(element);
            return element;
        }

        /// <summary>
        /// The source is released in finally, so it is freed even when appending throws. Nothing
        /// happens when OpenDocumentAt returns null.
        /// </summary>
        private void AppendSourcePages(Document target, string[] paths, ConcatenationState state, int index)
        {
            Document source = null;
            try
            {
                source = OpenDocumentAt(paths, index);
                if (source != null)
                    AppendSourcePages(target, source, state, index);
            }
            finally
            {
                if (source != null)
                {
                    source.FreeMemory();
                    source.rawDocument.GetCatalog().GetRegistry().ClearCache();
                    source.Dispose();
                }
            }
        }

        /// <summary>
        /// Keeps only renames whose old name is used on the given pages or in the document's
        /// outlines. An empty map is returned as the same instance, and any other input yields a
        /// new dictionary.
        /// </summary>
        private Dictionary<string, string> FilterUsedNames(Document document, IElementNode element, Dictionary<string, string> renames)
        {
            if (renames.Count == 0)
                return renames;

            var usedOnPages = CollectUsedNames(element, renames);
            var usedInOutlines = CollectOutlineNames(document.Outlines, renames);

            var res = new Dictionary<string, string>();

            foreach (var key in renames.Keys)
            {
                if (usedOnPages.Contains(key) || usedInOutlines.Contains(key))
                {
                    res[key] = renames[key];
                }
            }

            return res;
        }

        /// <summary>
        /// Gives each name a form not yet in usedNames, adding it to the set. A taken name gets the
        /// looked-up suffix and a counter starting at 1. If name a and its suffix-1 form are both
        /// taken, it gets the suffix-2 form. Only changed names are returned. A repeated input name
        /// collides with its own earlier entry and replaces that entry's mapping.
        /// </summary>
        private Dictionary<string, string> MakeUniqueNames(IEnumerable<string> names, HashSet<string> usedNames)
        {
            string key = null;
            int i;
            string s;
            var res = new Dictionary<string, string>();

            foreach (var oldkey in names)
            {
                key = oldkey;
                i = 1;
                s = key;
                string prefix = key + MessageLookup.GetString(1580706436);

                while (!usedNames.Add(s))
                {
                    s = prefix + i.ToString();
                    i++;
                }

                if (i > 1)
                    res[key] = s;
            }

            return res;
        }
    }
}
