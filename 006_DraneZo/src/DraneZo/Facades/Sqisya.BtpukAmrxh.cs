/*
 * Moves root-level structures from a source Document into a target Document, using an ObjectCopier
 * to make the copies. MergeOptionalContent and MergeSelectedPages both fill the target's groups
 * array and its on, order and off lists. Each keeps a map from a source node's GetDepth() value to
 * its copy, so later steps can find the copy made for that node. RemapPageResources and
 * RemapPageReferences then point page resources, annotations and XObjects at those copies. The
 * name-array methods flatten a source tree or dictionary into one target array of alternating keys
 * and values, kept in ordinal key order, and apply an optional rename map. The remaining helpers
 * count page nodes, find outlines by title and compare values, dictionaries and outline entries.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
    public sealed partial class PdfFileEditor : IOwnerHolder
    {
        /// <summary>
        /// Copies the dictionary items of the source groups array into the target and records each
        /// one in layers under its name value. Because layers is passed in, it builds up across
        /// calls and is later read by RemapPageResources. The method returns before touching the
        /// target when the properties dictionary has no groups key or that value is not an array.
        /// </summary>
        private void MergeOptionalContent(Document source, Document target, ObjectCopier copier, ResourceMap<string, PdfFileEditor.DestinationEntry> layers)
        {
            IFlowNode sourceGroup;
            IFlowNode groupCopy;
            string groupName;
            string onName;
            ResourceMap<int, IFlowNode> copies;
            INamedNodeCollection groupDictionary;
            INamedNodeCollection copyDictionary;
            IFlowNode offCopy;
            INamedNodeCollection sourceProperties = source.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844168896)].__n60ce7a6f460d0f6727ed136b();
            if (!sourceProperties.Contains(StringTable5.Lookup(-844169035)))
                return;
            IItemList3 sourceGroups = sourceProperties[StringTable5.Lookup(-844169035)].__n11a3872c28fcfe6b207b95d2();
            if (sourceGroups == null)
                return;
            // Must run before the target lookups below, because it creates each dictionary and
            // array those chained accessors index into, even on a target that had none.
            EnsureResourceTree(target);
            // Keyed by GetDepth() of each source group node; the off-list pass at the end uses it
            // to find the copy made for a given source node.
            copies = new ResourceMap<int, IFlowNode>();
            INamedNodeCollection targetProperties = target.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844168896)].__n60ce7a6f460d0f6727ed136b();
            IItemList3 targetGroups = targetProperties[StringTable5.Lookup(-844169035)].__n11a3872c28fcfe6b207b95d2();
            IItemList3 targetOn = targetProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845033693)].__n11a3872c28fcfe6b207b95d2();
            IItemList3 targetOrder = targetProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845108020)].__n11a3872c28fcfe6b207b95d2();
            IItemList3 targetOff = targetProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844169030)].__n11a3872c28fcfe6b207b95d2();
            foreach (PdfObject item in sourceGroups)
            {
                sourceGroup = item.__nbad25f458777881a9093bb20();
                groupDictionary = item.__n60ce7a6f460d0f6727ed136b();
                // Items that are not dictionaries are skipped and never copied, so they get no
                // entry in copies or layers.
                if (groupDictionary == null)
                    continue;
                groupName = groupDictionary[StringTable5.Lookup(-844739806)].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
                // When heog is set, a group whose name is already in layers, from this source or
                // an earlier call, is not copied again, so same-named groups collapse to the first
                // copy. Otherwise every group is copied, and a later group with a name already
                // seen replaces the earlier entry in layers while both copies stay in
                // targetGroups.
                if (heog)
                {
                    if (layers.ContainsKey(groupName))
                        continue;
                    groupCopy = copier.fazb(sourceGroup).__nbad25f458777881a9093bb20();
                    copies[sourceGroup.GetDepth()] = groupCopy;
                    targetGroups.Append(groupCopy);
                    layers[groupName] = new PdfFileEditor.DestinationEntry(sourceGroup, groupCopy);
                    // Each new copy is appended to both targetGroups and targetOrder; the off pass
                    // may later remove it from targetOrder.
                    targetOrder.Append(groupCopy);
                }
                else
                {
                    groupCopy = copier.fazb(sourceGroup).__nbad25f458777881a9093bb20();
                    copies[sourceGroup.GetDepth()] = groupCopy;
                    copyDictionary = groupCopy.__n60ce7a6f460d0f6727ed136b();
                    // Re-sets the copy's name entry to a new PdfString owned by the copied
                    // dictionary, holding the same text read from the source.
                    copyDictionary.Set(StringTable5.Lookup(-844739806), new PdfString(copyDictionary, groupName));
                    targetGroups.Append(groupCopy);
                    layers[groupName] = new PdfFileEditor.DestinationEntry(sourceGroup, groupCopy);
                    targetOrder.Append(groupCopy);
                }
            }
            // The source on list is read only when each link in this chain exists and has the
            // expected dictionary or array form; otherwise this pass is skipped and the fallback
            // loop below places every layer.
            if (sourceProperties.Contains(StringTable5.Lookup(-844728932)) && sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b() != null && sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845033693)) && sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845033693)].__n11a3872c28fcfe6b207b95d2() != null)
            {
                foreach (PdfArrayElement onItem in sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845033693)].__n11a3872c28fcfe6b207b95d2())
                {
                    if (onItem.__n60ce7a6f460d0f6727ed136b() != null)
                    {
                        onName = string.Empty;
                        if (onItem.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844739806)) && onItem.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844739806)].__n2bc0fb4f47299868cbbc5282() != null)
                        {
                            onName = onItem.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844739806)].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
                            // heva marks an entry as already appended to targetOn, so a name
                            // listed twice in the source on list, or placed by an earlier call, is
                            // appended only once. Names absent from layers are ignored.
                            if (layers.ContainsKey(onName) && !layers[onName].heva)
                            {
                                targetOn.Append(layers[onName].GetSecond());
                                layers[onName].heva = true;
                            }
                        }
                    }
                }
            }
            // Runs after the on-list pass so that layers named there keep the source on-list order
            // first. Example: layers A, B, C with a source on list of C, A give targetOn C, A, B.
            // After this loop every entry in layers has heva set.
            foreach (KeyValuePair<string, PdfFileEditor.DestinationEntry> layer in layers)
            {
                if (layer.Value.heva)
                    continue;
                targetOn.Append(layer.Value.GetSecond());
                layer.Value.heva = true;
            }
            if (sourceProperties.Contains(StringTable5.Lookup(-844728932)) && sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b() != null && sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844169030)) && sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844169030)].__n11a3872c28fcfe6b207b95d2() != null)
            {
                foreach (PdfObject offItem in sourceProperties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844169030)].__n11a3872c28fcfe6b207b95d2())
                {
                    // Off-list items are matched by GetDepth() of the referenced source node, the
                    // same key used when copies was filled above, so only groups copied in this
                    // call can be moved to targetOff.
                    offCopy = copies[offItem.__nbad25f458777881a9093bb20().GetDepth()];
                    if (offCopy != null)
                    {
                        targetOff.Append(offCopy);
                        targetOrder.RemoveItem(offCopy);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless MergeDuplicateLayers is set. For each page it replaces entries of
        /// one resources sub-dictionary, and one entry of each annotation, with the copy recorded
        /// in layers under the same name value, so pages that pointed at separate same-named groups
        /// end up sharing one. Entries whose name is not in layers are left as they are.
        /// </summary>
        private void RemapPageResources(Document document, ResourceMap<string, PdfFileEditor.DestinationEntry> layers)
        {
            INamedNodeCollection entry;
            INamedNodeCollection optionalContent;
            string layerName;
            string annotationLayerName;
            if (!MergeDuplicateLayers)
                return;
            foreach (Page page in document.Pages)
            {
                if (page.Resources.hitf().Contains(StringTable5.Lookup(-844731622)))
                {
                    if (page.Resources.hitf()[StringTable5.Lookup(-844731622)].__n60ce7a6f460d0f6727ed136b() != null)
                    {
                        // The keys are copied to a list first because the second loop calls Set on
                        // the same dictionary, which would otherwise change the sequence being
                        // enumerated.
                        List<string> keys = new List<string>();
                        INamedNodeCollection properties = page.Resources.hitf()[StringTable5.Lookup(-844731622)].__n60ce7a6f460d0f6727ed136b();
                        foreach (string key in properties.Keys())
                        {
                            keys.Add(key);
                        }
                        foreach (string key in keys)
                        {
                            entry = properties[key].__n60ce7a6f460d0f6727ed136b();
                            // Only entries that are dictionaries with a name entry readable as
                            // text take part; anything else is left unchanged.
                            if (entry != null && entry.Contains(StringTable5.Lookup(-844739806)) && entry[StringTable5.Lookup(-844739806)].__n2bc0fb4f47299868cbbc5282() != null)
                            {
                                layerName = entry[StringTable5.Lookup(-844739806)].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
                                if (layers.ContainsKey(layerName))
                                {
                                    properties.Set(key, layers[layerName].GetSecond());
                                }
                            }
                        }
                    }
                }
                foreach (Annotation annotation in page.Annotations)
                {
                    if (annotation.hcei().Contains(StringTable5.Lookup(-844180741)))
                    {
                        optionalContent = annotation.hcei()[StringTable5.Lookup(-844180741)].__n60ce7a6f460d0f6727ed136b();
                        if (optionalContent != null && optionalContent[StringTable5.Lookup(-844739806)] != null)
                        {
                            annotationLayerName = optionalContent[StringTable5.Lookup(-844739806)].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
                            if (layers.ContainsKey(annotationLayerName))
                            {
                                // The annotation's entry is set to the shared copy held in layers,
                                // not to a new copy of it.
                                annotation.hcei().Set(StringTable5.Lookup(-844180741), layers[annotationLayerName].GetSecond());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies only the groups that the selected pages actually reference. Source structures are
        /// read with create set to false, and the method returns when there is no properties
        /// dictionary or the groups array is missing or empty.
        /// </summary>
        private void MergeSelectedPages(Document source, Document target, int[] pageNumbers, ObjectCopier copier)
        {
            ResourceMap<int, PdfFileEditor.DestinationEntry> copies;
            int index;
            INamedNodeCollection sourceProperties = GetOrCreateDictionary(source.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b(), StringTable5.Lookup(-844168896), false);
            if (sourceProperties == null)
                return;
            INamedNodeCollection sourceDefault = GetOrCreateDictionary(sourceProperties, StringTable5.Lookup(-844728932), false);
            IItemList3 sourceGroups = GetOrCreateArray(sourceProperties, StringTable5.Lookup(-844169035), false);
            if (sourceGroups == null || sourceGroups.Count() == 0)
                return;
            IItemList3 sourceOn = GetOrCreateArray(sourceDefault, StringTable5.Lookup(-845033693), false);
            IItemList3 sourceOrder = GetOrCreateArray(sourceDefault, StringTable5.Lookup(-845108020), false);
            IItemList3 sourceOff = GetOrCreateArray(sourceDefault, StringTable5.Lookup(-844169030), false);
            // With create set to true, each missing level is added to target so the appends at the
            // end have arrays to write into.
            INamedNodeCollection targetProperties = GetOrCreateDictionary(target.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b(), StringTable5.Lookup(-844168896), true);
            INamedNodeCollection targetDefault = GetOrCreateDictionary(targetProperties, StringTable5.Lookup(-844728932), true);
            IItemList3 targetGroups = GetOrCreateArray(targetProperties, StringTable5.Lookup(-844169035), true);
            IItemList3 targetOn = GetOrCreateArray(targetDefault, StringTable5.Lookup(-845033693), true);
            IItemList3 targetOrder = GetOrCreateArray(targetDefault, StringTable5.Lookup(-845108020), true);
            IItemList3 targetOff = GetOrCreateArray(targetDefault, StringTable5.Lookup(-844169030), true);
            copies = new ResourceMap<int, PdfFileEditor.DestinationEntry>();
            // Assumes the selected pages were already appended, in order, to the end of target.
            // Example: 3 page numbers and a target now holding 10 pages give offset 7, so
            // pageNumbers[0] pairs with target page 8, since target pages are indexed from 1 here.
            int offset = target.Pages.Count - pageNumbers.Length;
            // One copies map is shared across all pages, so a group referenced from several pages
            // is copied once and every page points at that single copy.
            for (index = 0; index < pageNumbers.Length; index++)
            {
                Page sourcePage = source.Pages[pageNumbers[index]];
                Page targetPage = target.Pages[offset + index + 1];
                RemapPageReferences(sourcePage, targetPage, copies, copier);
            }
            // Runs after all pages are processed: each list receives, in source order, only the
            // copies of nodes present in copies, so groups that no selected page references are
            // left out of groups, on, order and off alike.
            AppendMappedReferences(sourceGroups, targetGroups, copies);
            AppendMappedReferences(sourceOn, targetOn, copies);
            AppendMappedReferences(sourceOrder, targetOrder, copies);
            AppendMappedReferences(sourceOff, targetOff, copies);
        }

        /// <summary>
        /// Points three kinds of references on target at copies of the nodes the matching source
        /// page references: entries of one resources sub-dictionary, one entry of each annotation,
        /// and the same entry of each XObject. Every copy goes through GetOrCreateMergedEntry, so
        /// copies both records and reuses it.
        /// </summary>
        private static void RemapPageReferences(Page source, Page target, ResourceMap<int, PdfFileEditor.DestinationEntry> copies, ObjectCopier copier)
        {
            IFlowNode reference;
            INamedNodeCollection entry;
            int index;
            Annotation annotation;
            INamedNodeCollection sourceProperties;
            INamedNodeCollection xObject;
            // The resources pass runs only when both pages have that sub-dictionary; mapped
            // entries are written into target under the source key.
            if (source.Resources.hitf().Contains(StringTable5.Lookup(-844731622)) && source.Resources.hitf()[StringTable5.Lookup(-844731622)].__n60ce7a6f460d0f6727ed136b() != null &&
                target.Resources.hitf().Contains(StringTable5.Lookup(-844731622)) && target.Resources.hitf()[StringTable5.Lookup(-844731622)].__n60ce7a6f460d0f6727ed136b() != null)
            {
                sourceProperties = source.Resources.hitf()[StringTable5.Lookup(-844731622)].__n60ce7a6f460d0f6727ed136b();
                INamedNodeCollection targetProperties = target.Resources.hitf()[StringTable5.Lookup(-844731622)].__n60ce7a6f460d0f6727ed136b();
                foreach (string key in sourceProperties.Keys())
                {
                    reference = sourceProperties[key].__nbad25f458777881a9093bb20();
                    if (reference == null)
                        continue;
                    entry = reference.__n60ce7a6f460d0f6727ed136b();
                    if (entry == null)
                        continue;
                    // Only entries whose type name equals one looked-up value are remapped;
                    // references to other kinds of dictionaries are not changed.
                    if (entry.Contains(StringTable5.Lookup(-844737472)) && entry[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().__n239081240f4a52041fe794af() == StringTable5.Lookup(-844169041))
                    {
                        PdfFileEditor.DestinationEntry mapped = GetOrCreateMergedEntry(reference, copies, copier);
                        targetProperties.Set(key, mapped.GetSecond());
                    }
                }
            }
            // Annotations are paired by position, counting from 1, so the target page is expected
            // to hold its annotations in the same order as the source page.
            for (index = 1; index <= source.Annotations.Count; index++)
            {
                annotation = source.Annotations[index];
                if (annotation.hcei().Contains(StringTable5.Lookup(-844180741)) && annotation.hcei()[StringTable5.Lookup(-844180741)].__nbad25f458777881a9093bb20() != null)
                {
                    Annotation targetAnnotation = target.Annotations[index];
                    PdfFileEditor.DestinationEntry mapped = GetOrCreateMergedEntry(annotation.hcei()[StringTable5.Lookup(-844180741)].__nbad25f458777881a9093bb20(), copies, copier);
                    targetAnnotation.hcei().Set(StringTable5.Lookup(-844180741), mapped.GetSecond());
                }
            }
            if (source.Resources.hitf().Contains(StringTable5.Lookup(-845082739)) && source.Resources.hitf()[StringTable5.Lookup(-845082739)].__n60ce7a6f460d0f6727ed136b() != null)
            {
                INamedNodeCollection sourceXObjects = source.Resources.hitf()[StringTable5.Lookup(-845082739)].__n60ce7a6f460d0f6727ed136b();
                // targetXObjects is null when target has no such dictionary, and the loop then
                // skips every entry.
                INamedNodeCollection targetXObjects = target.Resources.hitf().Contains(StringTable5.Lookup(-845082739)) ? target.Resources.hitf()[StringTable5.Lookup(-845082739)].__n60ce7a6f460d0f6727ed136b() : null;
                foreach (string key in sourceXObjects.Keys())
                {
                    xObject = sourceXObjects[key].__n60ce7a6f460d0f6727ed136b();
                    if (xObject != null && xObject.Contains(StringTable5.Lookup(-844180741)))
                    {
                        // An XObject is updated only when target already has a dictionary under
                        // the same key; nothing new is added to targetXObjects.
                        if (targetXObjects == null || !targetXObjects.Contains(key))
                            continue;
                        INamedNodeCollection targetXObject = targetXObjects[key].__n60ce7a6f460d0f6727ed136b();
                        if (targetXObject == null)
                            continue;
                        PdfFileEditor.DestinationEntry mapped = GetOrCreateMergedEntry(xObject[StringTable5.Lookup(-844180741)].__nbad25f458777881a9093bb20(), copies, copier);
                        targetXObject.Set(StringTable5.Lookup(-844180741), mapped.GetSecond());
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when either array is null. Items that are not references, or whose node has
        /// no entry in copies because no page referenced it, are skipped, and the rest are appended
        /// in source order.
        /// </summary>
        private static void AppendMappedReferences(IItemList3 source, IItemList3 target, ResourceMap<int, PdfFileEditor.DestinationEntry> copies)
        {
            IFlowNode reference;
            if (source == null || target == null)
                return;
            foreach (PdfObject item in source)
            {
                reference = item.__nbad25f458777881a9093bb20();
                if (reference == null)
                    continue;
                PdfFileEditor.DestinationEntry mapped;
                if (copies.TryGetValue(reference.GetDepth(), out mapped))
                {
                    target.Append(mapped.GetSecond());
                }
            }
        }

        /// <summary>
        /// Looks up reference by GetDepth() and calls copier only on a miss, storing the new
        /// source-and-copy pair so every later call with the same key returns that same entry.
        /// </summary>
        private static PdfFileEditor.DestinationEntry GetOrCreateMergedEntry(IFlowNode reference, ResourceMap<int, PdfFileEditor.DestinationEntry> copies, ObjectCopier copier)
        {
            PdfFileEditor.DestinationEntry entry;
            if (!copies.TryGetValue(reference.GetDepth(), out entry))
            {
                IFlowNode copy = copier.fazb(reference).__nbad25f458777881a9093bb20();
                entry = new PdfFileEditor.DestinationEntry(reference, copy);
                copies[reference.GetDepth()] = entry;
            }
            return entry;
        }

        /// <summary>
        /// Adds whichever of the root's properties dictionary, its groups array, the default
        /// dictionary and that dictionary's on, order and off arrays are missing. Below the top
        /// level it also replaces entries that are not of the expected form. Existing ones are
        /// kept, so calling it on a target that already has them changes nothing.
        /// </summary>
        private void EnsureResourceTree(Document document)
        {
            INamedNodeCollection root = document.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
            if (!root.Contains(StringTable5.Lookup(-844168896)))
            {
                root.Set(StringTable5.Lookup(-844168896), new PdfDictionary(root));
            }
            INamedNodeCollection properties = root[StringTable5.Lookup(-844168896)].__n60ce7a6f460d0f6727ed136b();
            if (!properties.Contains(StringTable5.Lookup(-844169035)) || properties[StringTable5.Lookup(-844169035)].__n11a3872c28fcfe6b207b95d2() == null)
            {
                properties.Set(StringTable5.Lookup(-844169035), new PdfArray2(root));
            }
            if (!properties.Contains(StringTable5.Lookup(-844728932)) || properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b() == null)
            {
                properties.Set(StringTable5.Lookup(-844728932), new PdfDictionary(root));
            }
            if (!properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845033693)) || properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845033693)].__n11a3872c28fcfe6b207b95d2() == null)
            {
                properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-845033693), new PdfArray2(root));
            }
            if (!properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845108020)) || properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845108020)].__n11a3872c28fcfe6b207b95d2() == null)
            {
                properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-845108020), new PdfArray2(properties));
            }
            if (!properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844169030)) || properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844169030)].__n11a3872c28fcfe6b207b95d2() == null)
            {
                properties[StringTable5.Lookup(-844728932)].__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-844169030), new PdfArray2(properties));
            }
        }

        /// <summary>
        /// Starts from the node referenced by one root entry and counts from there.
        /// </summary>
        private int GetPageNodeCount(Document document)
        {
            IFlowNode pages = document.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844731467)].__nbad25f458777881a9093bb20();
            return GetPageNodeCount(pages);
        }

        /// <summary>
        /// Returns 1 when the node's type name equals the looked-up value that sets isPage.
        /// Otherwise it returns the integer stored under another key of the node, without walking
        /// its children.
        /// </summary>
        private int GetPageNodeCount(IFlowNode node)
        {
            bool isPage = false;
            INamedNodeCollection dictionary = node.__n60ce7a6f460d0f6727ed136b();
            if (dictionary != null)
            {
                if (dictionary.Contains(StringTable5.Lookup(-844737472)) && dictionary[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4() != null && dictionary[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().ToString() == StringTable5.Lookup(-844767457))
                    isPage = true;
            }
            if (isPage)
                return 1;
            return node.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845047949)].__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
        }

        /// <summary>
        /// Reads an array element as text, trying the string form first and then the name form
        /// through ToString. Any other kind of element gives null, which FindInsertIndex treats as
        /// an insertion point.
        /// </summary>
        private string GetKeyAt(IItemList3 array, int index)
        {
            string result = null;
            if (array[index].__n2bc0fb4f47299868cbbc5282() != null)
            {
                result = array[index].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
            }
            else if (array[index].__n487f7410cdcd3a7db89440b4() != null)
            {
                result = array[index].__n487f7410cdcd3a7db89440b4().ToString();
            }
            return result;
        }

        /// <summary>
        /// Steps over key positions two at a time, since the array alternates keys and values, and
        /// stops at the first key that sorts after name or cannot be read. Example: keys "a", "c",
        /// "e" at 0, 2, 4 with name "d" return 4; name "f" returns 6, the array's Count. An equal
        /// key does not stop the scan, so a duplicate name goes after existing equal keys.
        /// </summary>
        private int FindInsertIndex(IItemList3 array, string name, int start)
        {
            int index;
            for (index = start; index < array.Count(); index += 2)
            {
                string key = GetKeyAt(array, index);
                // string.CompareOrdinal compares raw character codes, so the order does not
                // depend on the current culture.
                if (key == null || string.CompareOrdinal(key, name) > 0)
                    break;
            }
            return index;
        }

        /// <summary>
        /// The insert index is carried over from one key to the next, so the search never restarts
        /// at 0. This assumes the keys arrive in ascending order. A key that sorts before an
        /// earlier one is still placed no earlier than the last insertion point. A key found in
        /// renames is inserted under its new name.
        /// </summary>
        private void InsertDictionaryEntries(INamedNodeCollection source, IItemList3 target, ObjectCopier copier, Dictionary<string, string> renames)
        {
            // Starts at 0 and is then passed on as the starting point for each later key.
            int index = 0;
            foreach (string sourceKey in source.Keys())
            {
                string key = sourceKey;
                string renamed;
                if (renames != null && renames.TryGetValue(sourceKey, out renamed))
                    key = renamed;
                PdfObject copy = copier.fazb(source[sourceKey]);
                // A copy that is not a reference is wrapped in a new IPropertyOwner built from the
                // target's style before it is stored.
                if (copy.__nbad25f458777881a9093bb20() == null)
                    copy = new IPropertyOwner(target, target.GetStyle().__nef2440aa2bac8786f18bb920(), 0, copy);
                index = FindInsertIndex(target, key, index);
                // The key and its value are inserted at index and index + 1 so the pair stays
                // adjacent; Append is used only when index lies past Count.
                if (index > target.Count())
                {
                    target.Append(new PdfString(target, key));
                    target.Append(copy);
                }
                else
                {
                    target.Insert(new PdfString(target, key), index);
                    target.Insert(copy, index + 1);
                }
            }
        }

        /// <summary>
        /// Walks source as key and value pairs, applies renames to each key and inserts the pair
        /// into target at its sorted position, carrying position over between pairs. In an array of
        /// odd length the last key has no value: value stays null, and in the insert branch only
        /// the key is added.
        /// </summary>
        private void RemapNameTree(IItemList3 source, IItemList3 target, ObjectCopier copier, Dictionary<string, string> renames)
        {
            int index = 0;
            int position = 0;
            while (index < source.Count())
            {
                string key = GetKeyAt(source, index);
                if (renames != null)
                {
                    string renamed;
                    if (key != null && renames.TryGetValue(key, out renamed))
                    {
                        key = renamed;
                    }
                }
                PdfObject value = null;
                if (index + 1 < source.Count())
                {
                    value = copier.fazb(source[index + 1]);
                }
                position = FindInsertIndex(target, key, position);
                if (position > target.Count())
                {
                    target.Append(new PdfString(target, key));
                    target.Append(value);
                }
                else
                {
                    target.Insert(new PdfString(target, key), position);
                    if (value != null)
                    {
                        target.Insert(value, position + 1);
                    }
                }
                index += 2;
            }
        }

        /// <summary>
        /// When key is missing and create is true, builds a new dictionary or array according to
        /// type, stores a new IPropertyOwner wrapping it under key, and returns the new object
        /// itself rather than the wrapper. A missing key with create false gives null; an existing
        /// key returns the stored value unchanged.
        /// </summary>
        private PdfObject GetOrCreateChild(INodeContainer owner, INamedNodeCollection parent, string key, Type type, bool create)
        {
            PdfObject child = null;
            if (!parent.Contains(key))
            {
                if (create)
                {
                    if (type == typeof(INamedNodeCollection))
                    {
                        child = new PdfDictionary(owner);
                    }
                    if (type == typeof(IItemList3))
                    {
                        child = new PdfArray2(owner);
                    }
                    // owner is read only on this create path, which is why the read-only callers
                    // pass null.
                    IFlowNode reference = new IPropertyOwner(owner, owner.GetStyle().__nef2440aa2bac8786f18bb920(), 0, child);
                    parent.Set(key, reference);
                }
            }
            else
            {
                child = parent[key];
            }
            return child;
        }

        /// <summary>
        /// Follows path from parent, requiring every segment but the last to be a dictionary and
        /// creating missing ones when create is set. It returns null as soon as a segment is absent
        /// or not a dictionary. Example: a three-key path with create true on an empty root builds
        /// two dictionaries and then one array.
        /// </summary>
        private PdfObject GetOrCreateChild(INodeContainer owner, INamedNodeCollection parent, string[] path, Type type, bool create)
        {
            for (int index = 0; index < path.Length - 1; index++)
            {
                PdfObject child = GetOrCreateChild(owner, parent, path[index], typeof(INamedNodeCollection), create);
                if (child == null)
                {
                    return null;
                }
                parent = child.__n60ce7a6f460d0f6727ed136b();
                if (parent == null)
                {
                    return null;
                }
            }
            return GetOrCreateChild(owner, parent, path[path.Length - 1], type, create);
        }

        /// <summary>
        /// Handles one tree node. A node with the leaf entry has its pairs flattened into target,
        /// and its kids are not read. Otherwise each dictionary in its kids array is walked
        /// recursively, and non-dictionary kids are skipped. The leaf key is the same looked-up
        /// string that the copy methods use as their first path segment.
        /// </summary>
        private void RemapNameTree(INamedNodeCollection node, IItemList3 target, ObjectCopier copier, Dictionary<string, string> renames)
        {
            if (node.Contains(StringTable5.Lookup(-845039371)))
            {
                RemapNameTree(node[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2(), target, copier, renames);
                return;
            }
            if (node.Contains(StringTable5.Lookup(-845035597)))
            {
                foreach (PdfObject kid in node[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2())
                {
                    if (kid.__n60ce7a6f460d0f6727ed136b() == null)
                        continue;
                    RemapNameTree(kid.__n60ce7a6f460d0f6727ed136b(), target, copier, renames);
                }
            }
        }

        /// <summary>
        /// Prefers the tree form under the first key of the root; when it exists, its pairs are
        /// merged into one flat array in target at that path plus the leaf key, and the method
        /// returns. Only when the tree is absent is the root's direct dictionary under the second
        /// key copied entry by entry into the same target array.
        /// </summary>
        private void CopyDestinations(Document source, Document target, ObjectCopier copier, Dictionary<string, string> renames)
        {
            INamedNodeCollection sourceRoot = source.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
            INamedNodeCollection targetRoot = target.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
            INodeContainer owner = targetRoot;
            INamedNodeCollection sourceTree = null;
            PdfObject found = GetOrCreateChild(null, sourceRoot, new string[] { StringTable5.Lookup(-845039371), StringTable5.Lookup(-845039367) }, typeof(INamedNodeCollection), false);
            if (found != null)
            {
                sourceTree = found.__n60ce7a6f460d0f6727ed136b();
            }
            if (sourceTree != null)
            {
                // The target path is created only here, inside the branches that have something to
                // copy.
                IItemList3 targetNames = GetOrCreateChild(owner, targetRoot, new string[] { StringTable5.Lookup(-845039371), StringTable5.Lookup(-845039367), StringTable5.Lookup(-845039371) }, typeof(IItemList3), true).__n11a3872c28fcfe6b207b95d2();
                RemapNameTree(sourceTree, targetNames, copier, renames);
                return;
            }
            if (sourceRoot.Contains(StringTable5.Lookup(-845039367)))
            {
                PdfObject destinations = sourceRoot[StringTable5.Lookup(-845039367)];
                if (destinations.__n60ce7a6f460d0f6727ed136b() != null)
                {
                    IItemList3 targetNames = GetOrCreateChild(owner, targetRoot, new string[] { StringTable5.Lookup(-845039371), StringTable5.Lookup(-845039367), StringTable5.Lookup(-845039371) }, typeof(IItemList3), true).__n11a3872c28fcfe6b207b95d2();
                    InsertDictionaryEntries(destinations.__n60ce7a6f460d0f6727ed136b(), targetNames, copier, renames);
                }
            }
        }

        /// <summary>
        /// Works like the tree branch of CopyDestinations but for any category key under the first
        /// root key, with no dictionary fallback. Nothing is created in target when the source has
        /// no such dictionary.
        /// </summary>
        private void CopyNamedTree(Document source, Document target, ObjectCopier copier, string category, Dictionary<string, string> renames)
        {
            INamedNodeCollection sourceTree;
            PdfObject found;
            INamedNodeCollection targetRoot;
            INamedNodeCollection sourceRoot = source.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
            targetRoot = target.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
            INodeContainer owner = targetRoot;
            sourceTree = null;
            found = GetOrCreateChild(null, sourceRoot, new string[] { StringTable5.Lookup(-845039371), category }, typeof(INamedNodeCollection), false);
            if (found != null)
            {
                sourceTree = found.__n60ce7a6f460d0f6727ed136b();
            }
            if (sourceTree != null)
            {
                IItemList3 targetNames = GetOrCreateChild(owner, targetRoot, new string[] { StringTable5.Lookup(-845039371), category, StringTable5.Lookup(-845039371) }, typeof(IItemList3), true).__n11a3872c28fcfe6b207b95d2();
                RemapNameTree(sourceTree, targetNames, copier, renames);
            }
        }

        private void CopyNames(Document source, Document target, ObjectCopier copier)
        {
            // Passes null renames, so keys are copied unchanged.
            CopyNamedTree(source, target, copier, StringTable5.Lookup(-844186094), null);
        }

        /// <summary>
        /// Returns the first item that outlines enumerates whose Title equals title, or null when
        /// none matches.
        /// </summary>
        private OutlineItemCollection FindOutlineByTitle(OutlineCollection outlines, string title)
        {
            foreach (OutlineItemCollection item in outlines)
            {
                if (item.Title != title)
                    continue;
                return item;
            }
            return null;
        }

        /// <summary>
        /// Compares two scalar values by kind: two strings by exact text, two names by their
        /// ToString text, and two numbers as equal when they differ by less than 1e-05. So 1.000001
        /// and 1.000005 match, but 0.5 and 0.50002 do not. Any other pairing, including mixed
        /// kinds, returns false.
        /// </summary>
        private bool ValuesEqual(PdfObject first, PdfObject second)
        {
            if (first.__n2bc0fb4f47299868cbbc5282() != null && second.__n2bc0fb4f47299868cbbc5282() != null)
                return first.__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591().Equals(second.__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591());
            if (first.__n487f7410cdcd3a7db89440b4() != null && second.__n487f7410cdcd3a7db89440b4() != null)
            {
                return first.__n487f7410cdcd3a7db89440b4().ToString().Equals(second.__n487f7410cdcd3a7db89440b4().ToString());
            }
            return first.__n7cd3014c58b48086f2484ecf() != null && second.__n7cd3014c58b48086f2484ecf() != null && Math.Abs(first.__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4() - second.__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4()) < 1e-05;
        }

        /// <summary>
        /// Returns false when either side is null or the key counts differ; otherwise every key of
        /// first must yield a non-null value from second that ValuesEqual accepts. Because
        /// ValuesEqual handles only strings, names and numbers, dictionaries holding nested arrays
        /// or dictionaries never compare equal.
        /// </summary>
        private bool DictionariesEqual(INamedNodeCollection first, INamedNodeCollection second)
        {
            PdfObject left;
            PdfObject right;
            bool equal = true;
            if (first != null && second != null)
            {
                if (first.Keys().Count != second.Keys().Count)
                    return false;
                foreach (string key in first.Keys())
                {
                    left = first[key];
                    right = second[key];
                    if (left == null || right == null)
                    {
                        equal = false;
                        break;
                    }
                    if (!ValuesEqual(left, right))
                    {
                        equal = false;
                        break;
                    }
                }
            }
            else
            {
                return false;
            }
            return equal;
        }

        /// <summary>
        /// Compares one entry of each item's hiao dictionary with DictionariesEqual; if either item
        /// lacks that entry, the items count as unequal.
        /// </summary>
        private bool OutlineItemsEqual(OutlineItemCollection first, OutlineItemCollection second)
        {
            PdfObject firstEntry = first.hiao.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844735328)];
            PdfObject secondEntry = second.hiao.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844735328)];
            if (firstEntry == null || secondEntry == null)
                return false;
            return DictionariesEqual(firstEntry.__n60ce7a6f460d0f6727ed136b(), secondEntry.__n60ce7a6f460d0f6727ed136b());
        }
    }
}
