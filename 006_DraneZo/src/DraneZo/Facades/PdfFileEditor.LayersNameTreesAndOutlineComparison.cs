/*
 * Merges optional-content (layer) data from a source PDF document into a target document, and
 * compares outline items. MergeDocumentLayers copies each source OCG into the target's
 * OCProperties and fills the OCGs array and the default configuration's Order, ON and OFF arrays.
 * It records each copy by layer Name in elementIndexDic, and RemapLayerReferences reads that same
 * dictionary to point source page resources and annotations at the copies, so it changes nothing
 * unless the dictionary was filled first. MergePages copies only the OC objects that copied pages
 * reference and appends those copies to the target arrays in source order. CopyNameTree,
 * InsertNamedItems and FindInsertIndex insert key/value pairs into flat arrays kept in ordinal key
 * order, reached through GetOrCreateEntry, which walks or builds a path of nested dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Annotations;

namespace DraneZo.Facades
{
    /// <summary>
    /// The PdfFileEditor class allows you to edit PDF files.  For example, it can be used to remove or insert 
    /// pages into an existing PDF file, split or join exiting PDF file and so on
    /// </summary>
    public sealed partial class PdfFileEditor : EditorBase
    {
        /// <summary>
        /// Merge related data structures for the OCG Dict with same name.
        /// </summary>
        /// <param name="source">The document that PDF which be inserted from</param>
        /// <param name="target">The document that PDF will be inserted</param>
        /// <param name="matter">The master for Deep Copy</param>
        /// <param name="elementIndexDic">The dictionary for storing merged elements</param>
        private void MergeDocumentLayers(Document source, Document target, IObjectCopier matter, DefaultDictionary<string, ItemPair> elementIndexDic)
        {
            IContentStream2 pdfObject;
            DefaultDictionary<int, IContentStream2> pdfObjectDic;
            string layerName;

            INamedObjectCollection sourceOcProperties = source.EngineDocument.GetCatalog().AsDictionary()["OCProperties"].AsDictionary();
            // Without an OCGs entry in the source there are no layers to merge, and the return
            // comes before EnsureLayerStructure, so the target is left as it was.
            if (!sourceOcProperties.ContainsKey("OCGs"))
            {
                return;
            }

            // GetLayout yields null when OCGs is not an array, which is treated the same as having
            // no layers.
            IItemList3 sourceSrcs = sourceOcProperties["OCGs"].GetLayout();
            if (sourceSrcs == null)
            {
                return;
            }

            // Creates any missing OCProperties, OCGs, D, Order, ON and OFF entries in the target,
            // so the chained indexing on the next lines finds every one of them.
            EnsureLayerStructure(target);
            // Maps the GetLength() value of each copied source OCG to its copy. The OFF pass at
            // the end uses it to find the copy for a source OFF entry.
            pdfObjectDic = new DefaultDictionary<int, IContentStream2>();
            INamedObjectCollection ocPropertiesDic = target.EngineDocument.GetCatalog().AsDictionary()["OCProperties"].AsDictionary();
            IItemList3 ocgs = ocPropertiesDic["OCGs"].GetLayout();
            IItemList3 orderSrcs = ocPropertiesDic["D"].AsDictionary()["Order"].GetLayout();
            IItemList3 ocgONs = ocPropertiesDic["D"].AsDictionary()["ON"].GetLayout();
            IItemList3 ocgOFFs = ocPropertiesDic["D"].AsDictionary()["OFF"].GetLayout();
            // Each usable source OCG is deep-copied, appended to the target's OCGs and ON arrays,
            // and recorded in elementIndexDic under its Name. Every copy starts in ON, and the OFF
            // pass below moves some of them.
            foreach (IDocumentObject sourceOCG in sourceSrcs)
            {
                pdfObject = sourceOCG.GetDocument();
                INamedObjectCollection tmSOCG = sourceOCG.AsDictionary();
                IContentStream2 outObj = null;
                INamedObjectCollection layerNameObj = null;
                // Entries that do not read as dictionaries have no Name to key on and are skipped.
                if (tmSOCG == null)
                {
                    continue;
                }

                int current_pdfObject = pdfObject.GetLength();
                layerName = tmSOCG["Name"].GetAction().GetText();
                // When heum is set, a Name already in elementIndexDic is not copied again. The key
                // may come from an earlier layer in this loop or from an earlier use of the same
                // dictionary, so all layers sharing a Name end up mapped to the first copy.
                if (heum)
                {
                    if (elementIndexDic.ContainsKey(layerName))
                    {
                        continue;
                    }

                    outObj = matter.Copy(pdfObject).GetDocument();
                    pdfObjectDic[current_pdfObject] = outObj;

                    ocgs.Add(outObj);
                    outObj = pdfObjectDic[current_pdfObject];
                    elementIndexDic[layerName] = new ItemPair(pdfObject, outObj);
                    ocgONs.Add(outObj);

                    continue;
                }

                // Without heum, every OCG is copied, even one whose Name repeats. The copy's Name
                // is written back as a new PdfString owned by the copy's dictionary.
                outObj = matter.Copy(pdfObject).GetDocument();
                pdfObjectDic[current_pdfObject] = outObj;
                layerNameObj = outObj.AsDictionary();
                layerNameObj.Set("Name", new PdfString(layerNameObj, layerName));

                ocgs.Add(outObj);
                // A later layer with the same Name overwrites this entry. For example, two OCGs
                // both named "L" give two copies in OCGs and ON, but elementIndexDic keeps only
                // the second.
                elementIndexDic[layerName] = new ItemPair(pdfObject, outObj);
                ocgONs.Add(outObj);
            }

            // Rebuilds the target Order from the source Order. Only dictionary entries with a Name
            // are read; other entries, such as nested arrays, are skipped.
            if (sourceOcProperties.ContainsKey("D") && sourceOcProperties["D"].AsDictionary() != null &&
                sourceOcProperties["D"].AsDictionary().ContainsKey("Order") && sourceOcProperties["D"].AsDictionary()["Order"].GetLayout() != null)
            {
                foreach (PdfArrayItem sOcg in sourceOcProperties["D"].AsDictionary()["Order"].GetLayout())
                {
                    if (sOcg.AsDictionary() != null)
                    {
                        layerName = string.Empty;
                        if (sOcg.AsDictionary().ContainsKey("Name") && sOcg.AsDictionary()["Name"].GetAction() != null)
                        {
                            layerName = sOcg.AsDictionary()["Name"].GetAction().GetText();
                            // Flag marks a copy already placed in the target Order, so a Name
                            // listed twice in the source Order is appended once.
                            if (elementIndexDic.ContainsKey(layerName) && !elementIndexDic[layerName].Flag)
                            {
                                orderSrcs.Add(elementIndexDic[layerName].GetSecond());
                                elementIndexDic[layerName].Flag = true;
                            }
                        }
                    }
                }
            }

            // Any copy the source Order did not place is appended at the end, in the dictionary's
            // enumeration order. After this pass every Flag is true, so a later call reusing
            // elementIndexDic does not append these copies again.
            foreach (KeyValuePair<string, ItemPair> item in elementIndexDic)
            {
                if (!item.Value.Flag)
                {
                    orderSrcs.Add(item.Value.GetSecond());
                    item.Value.Flag = true;
                }
            }

            // Source OFF entries are looked up by their GetLength() value in pdfObjectDic. A copy
            // that is found moves from the target ON array to OFF.
            if (sourceOcProperties.ContainsKey("D") && sourceOcProperties["D"].AsDictionary() != null &&
                sourceOcProperties["D"].AsDictionary().ContainsKey("OFF") && sourceOcProperties["D"].AsDictionary()["OFF"].GetLayout() != null)
            {
                foreach (IDocumentObject sOcg in sourceOcProperties["D"].AsDictionary()["OFF"].GetLayout())
                {
                    IContentStream2 outObj = pdfObjectDic[sOcg.GetDocument().GetLength()];
                    // An OFF entry whose lookup yields null, such as a duplicate skipped while
                    // heum is set, is ignored.
                    if (outObj != null)
                    {
                        ocgOFFs.Add(outObj);
                        ocgONs.Remove(outObj);
                    }
                }
            }
        }

        /// <summary>
        /// Update resource and annotation - OC.
        /// </summary>
        /// <param name="source">The document that PDF which be inserted from</param>
        /// <param name="elementIndexDic">The dictionary for storing merged elements</param>
        private void RemapLayerReferences(Document source, DefaultDictionary<string, ItemPair> elementIndexDic)
        {
            // Remapping happens only when MergeDuplicateLayers is set. When it is off, source
            // pages keep their original OC references.
            if (!MergeDuplicateLayers)
            {
                return;
            }

            // Works on the source pages' own dictionaries. References are matched by layer Name
            // text, so different OCGs that share a Name are redirected to the same copy.
            foreach (Page sourcePage in source.Pages)
            {
                if (sourcePage.Resources.GetEngineDictionary().ContainsKey("Properties"))
                {
                    if (sourcePage.Resources.GetEngineDictionary()["Properties"].AsDictionary() != null)
                    {
                        // The keys are gathered into a list first, so srcD is not modified by Set
                        // while its own key sequence is being enumerated.
                        List<string> srcKeys = new List<string>();
                        INamedObjectCollection srcD = sourcePage.Resources.GetEngineDictionary()["Properties"].AsDictionary();
                        foreach (string dkey in srcD.GetKeys())
                        {
                            srcKeys.Add(dkey);
                        }

                        foreach (string dkey in srcKeys)
                        {
                            INamedObjectCollection srsDictItem = srcD[dkey].AsDictionary();
                            if (srsDictItem != null &&
                                srsDictItem.ContainsKey("Name") && srsDictItem["Name"].GetAction() != null)
                            {
                                string value = srsDictItem["Name"].GetAction().GetText();
                                if (elementIndexDic.ContainsKey(value))
                                {
                                    // The resource entry now refers to the target's copy from
                                    // elementIndexDic instead of the source OCG.
                                    srcD.Set(dkey, elementIndexDic[value].GetSecond());
                                }
                            }
                        }
                    }
                }

                foreach (Annotation annotation in sourcePage.Annotations)
                {
                    // An annotation's OC entry is redirected to the copy only when its Name text
                    // is a key in elementIndexDic.
                    if (annotation.GetEngineDictionary().ContainsKey("OC"))
                    {
                        INamedObjectCollection ocDictionary = annotation.GetEngineDictionary()["OC"].AsDictionary();
                        if (ocDictionary != null && ocDictionary["Name"] != null)
                        {
                            string name = ocDictionary["Name"].GetAction().GetText();
                            if (elementIndexDic.ContainsKey(name))
                            {
                                annotation.GetEngineDictionary().Set("OC", elementIndexDic[name].GetSecond());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies only the OC objects that the listed copied pages reference, then extends the
        /// target's OCGs, Order, ON and OFF arrays with their copies. The source lookups pass false
        /// and are null-checked. The target lookups pass true, and their results are used without
        /// checks.
        /// </summary>
        private void MergePages(Document source, Document target, int[] pageNumbers, IObjectCopier matter)
        {
            int index;
            DefaultDictionary<int, ItemPair> merge_rsrc_hashtable;

            INamedObjectCollection sourceCatalogOcPropertiesDictionary = GetOrCreateChildDictionary(source.EngineDocument.GetCatalog().AsDictionary(), "OCProperties", false);
            if (sourceCatalogOcPropertiesDictionary == null)
            {
                return;
            }

            INamedObjectCollection sourceOcProperties = GetOrCreateChildDictionary(sourceCatalogOcPropertiesDictionary, "D", false);
            IItemList3 sourceOCGs = GetOrCreateChildArray(sourceCatalogOcPropertiesDictionary, "OCGs", false);
            // A source with no OCGs, or an empty OCGs array, has nothing to map, so the target is
            // left unchanged.
            if (sourceOCGs == null || sourceOCGs.GetCount() == 0)
            {
                return;
            }

            IItemList3 sourceOrder = GetOrCreateChildArray(sourceOcProperties, "Order", false);
            IItemList3 sourceON = GetOrCreateChildArray(sourceOcProperties, "ON", false);
            IItemList3 sourceOFF = GetOrCreateChildArray(sourceOcProperties, "OFF", false);

            INamedObjectCollection targetCatalogOcPropertiesDictionary = GetOrCreateChildDictionary(target.EngineDocument.GetCatalog().AsDictionary(), "OCProperties", true);
            INamedObjectCollection targetOcProperties = GetOrCreateChildDictionary(targetCatalogOcPropertiesDictionary, "D", true);
            IItemList3 targetOCGs = GetOrCreateChildArray(targetCatalogOcPropertiesDictionary, "OCGs", true);
            IItemList3 targetOrder = GetOrCreateChildArray(targetOcProperties, "Order", true);
            IItemList3 targetON = GetOrCreateChildArray(targetOcProperties, "ON", true);
            IItemList3 targetOFF = GetOrCreateChildArray(targetOcProperties, "OFF", true);
            // Collects source OC object to copy pairs for all pages in this call, keyed by each
            // source object's GetLength() value. A layer used on several pages is therefore copied
            // once.
            merge_rsrc_hashtable = new DefaultDictionary<int, ItemPair>();

            // The copied pages were appended at the end of the target, so source page
            // pageNumbers[index] is paired with the target page at targetPageStartNumber + index + 1,
            // with target pages counted from 1.
            int targetPageStartNumber = target.Pages.Count - pageNumbers.Length;
            for (index = 0; index < pageNumbers.Length; index++)
            {
                Page sourcePage = source.Pages[pageNumbers[index]];
                Page targetPage = target.Pages[targetPageStartNumber + index + 1];

                RemapPageResources(sourcePage, targetPage, merge_rsrc_hashtable, matter);
            }

            // Each array keeps only the entries that some copied page referenced, in source order.
            // For example, with source OCGs [A, B, C] and pages referencing only A and C, the
            // target OCGs gains the copies of A and C.
            AppendMappedItems(sourceOCGs, targetOCGs, merge_rsrc_hashtable);
            AppendMappedItems(sourceOrder, targetOrder, merge_rsrc_hashtable);
            AppendMappedItems(sourceON, targetON, merge_rsrc_hashtable);
            AppendMappedItems(sourceOFF, targetOFF, merge_rsrc_hashtable);
        }

        /// <summary>
        /// Finds OC references in three places on the source page: Properties resources, annotation
        /// OC entries, and XObject OC entries. Each target counterpart is set to the shared copy
        /// from GetOrCreateMapping.
        /// </summary>
        private static void RemapPageResources(Page sourcePage, Page targetPage, DefaultDictionary<int, ItemPair> merge_rsrc_hashtable, IObjectCopier matter)
        {
            int i;
            IContentStream2 item;
            INamedObjectCollection sourcePageResources;
            INamedObjectCollection updatedPageResources;

            // Properties are remapped only when both pages have a Properties dictionary. Only
            // entries whose Type value is "MC1" are copied.
            if (sourcePage.Resources.GetEngineDictionary().ContainsKey("Properties") && sourcePage.Resources.GetEngineDictionary()["Properties"].AsDictionary() != null &&
                targetPage.Resources.GetEngineDictionary().ContainsKey("Properties") && targetPage.Resources.GetEngineDictionary()["Properties"].AsDictionary() != null)
            {
                INamedObjectCollection sourcePageProperties = sourcePage.Resources.GetEngineDictionary()["Properties"].AsDictionary();
                INamedObjectCollection targetPageProperties = targetPage.Resources.GetEngineDictionary()["Properties"].AsDictionary();
                foreach (string prop_key in sourcePageProperties.GetKeys())
                {
                    item = sourcePageProperties[prop_key].GetDocument();
                    if (item == null)
                    {
                        continue;
                    }

                    INamedObjectCollection dic_item = item.AsDictionary();
                    if (dic_item == null)
                    {
                        continue;
                    }

                    if (dic_item.ContainsKey("Type") && dic_item["Type"].GetAttributes().GetValue() == "MC1")
                    {
                        ItemPair dualValue = GetOrCreateMapping(item, merge_rsrc_hashtable, matter);
                        targetPageProperties.Set(prop_key, dualValue.GetSecond());
                    }
                }
            }

            // Annotations are paired by position, counting from 1. The i-th source annotation with
            // an OC reference updates the i-th target annotation, so both pages must list
            // annotations in the same order.
            for (i = 1; i <= sourcePage.Annotations.Count; i++)
            {
                Annotation annot = sourcePage.Annotations[i];
                if (annot.GetEngineDictionary().ContainsKey("OC") && annot.GetEngineDictionary()["OC"].GetDocument() != null)
                {
                    Annotation dstAnnot = targetPage.Annotations[i];
                    ItemPair dualValue = GetOrCreateMapping(annot.GetEngineDictionary()["OC"].GetDocument(), merge_rsrc_hashtable, matter);
                    dstAnnot.GetEngineDictionary().Set("OC", dualValue.GetSecond());
                }
            }

            // An XObject carrying OC is paired with the target XObject stored under the same
            // resource key. Only that target entry's OC is replaced.
            if (sourcePage.Resources.GetEngineDictionary().ContainsKey("XObject") && sourcePage.Resources.GetEngineDictionary()["XObject"].AsDictionary() != null)
            {
                sourcePageResources = sourcePage.Resources.GetEngineDictionary()["XObject"].AsDictionary();
                updatedPageResources = targetPage.Resources.GetEngineDictionary()["XObject"].AsDictionary();
                foreach (string resource_key in sourcePageResources.GetKeys())
                {
                    INamedObjectCollection sourceXObjectResDict = sourcePageResources[resource_key].AsDictionary();
                    if (sourceXObjectResDict != null && sourceXObjectResDict.ContainsKey("OC"))
                    {
                        INamedObjectCollection targetXObjResDictItem = updatedPageResources[resource_key].AsDictionary();
                        ItemPair dualValue = GetOrCreateMapping(sourceXObjectResDict["OC"].GetDocument(), merge_rsrc_hashtable, matter);
                        targetXObjResDictItem.Set("OC", dualValue.GetSecond());
                    }
                }
            }
        }

        /// <summary>
        /// Appends, in source order, the copy of each source entry that has a mapping. Entries that
        /// are not document objects, or were never referenced, are skipped, and a null array on
        /// either side adds nothing.
        /// </summary>
        private static void AppendMappedItems(IItemList3 sourceDeepestArray, IItemList3 targetDeepestArray, DefaultDictionary<int, ItemPair> merge_rsrc_hashtable)
        {
            if (sourceDeepestArray == null || targetDeepestArray == null)
            {
                return;
            }

            foreach (IDocumentObject itm in sourceDeepestArray)
            {
                IContentStream2 pdfObject = itm.GetDocument();
                if (pdfObject == null)
                {
                    continue;
                }

                int key = pdfObject.GetLength();
                ItemPair dualValue;
                if (merge_rsrc_hashtable.TryGetValue(key, out dualValue))
                {
                    targetDeepestArray.Add(dualValue.GetSecond());
                }
            }
        }

        /// <summary>
        /// Calculate a new DualValue
        /// </summary>
        private static ItemPair GetOrCreateMapping(IContentStream2 sourcePDFObject, DefaultDictionary<int, ItemPair> merge_rsrc_hashtable, IObjectCopier matter)
        {
            ItemPair newValue;
            if (!merge_rsrc_hashtable.TryGetValue(sourcePDFObject.GetLength(), out newValue))
            {
                IContentStream2 outObj = matter.Copy(sourcePDFObject).GetDocument();
                newValue = new ItemPair(sourcePDFObject, outObj);
                merge_rsrc_hashtable[sourcePDFObject.GetLength()] = newValue;
            }

            return newValue;
        }

        /// <summary>
        /// Prepare OC structure on target pdf.
        /// </summary>
        /// <param name="target">document object contains OC configs.</param>
        private void EnsureLayerStructure(Document target)
        {
            INamedObjectCollection mCatalog = target.EngineDocument.GetCatalog().AsDictionary();
            if (!mCatalog.ContainsKey("OCProperties"))
            {
                mCatalog.Set("OCProperties", new PdfDictionary(mCatalog));
            }

            INamedObjectCollection mCatalogOCProperties = mCatalog["OCProperties"].AsDictionary();
            if (!mCatalogOCProperties.ContainsKey("OCGs") || mCatalogOCProperties["OCGs"].GetLayout() == null)
            {
                mCatalogOCProperties.Set("OCGs", new DirectPdfArray(mCatalog));
            }

            if (!mCatalogOCProperties.ContainsKey("D") || mCatalogOCProperties["D"].AsDictionary() == null)
            {
                mCatalogOCProperties.Set("D", new PdfDictionary(mCatalog));
            }

            if (!mCatalogOCProperties["D"].AsDictionary().ContainsKey("Order") || mCatalogOCProperties["D"].AsDictionary()["Order"].GetLayout() == null)
            {
                mCatalogOCProperties["D"].AsDictionary().Set("Order", new DirectPdfArray(mCatalog));
            }

            if (!mCatalogOCProperties["D"].AsDictionary().ContainsKey("ON") || mCatalogOCProperties["D"].AsDictionary()["ON"].GetLayout() == null)
            {
                mCatalogOCProperties["D"].AsDictionary().Set("ON", new DirectPdfArray(mCatalogOCProperties));
            }

            if (!mCatalogOCProperties["D"].AsDictionary().ContainsKey("OFF") || mCatalogOCProperties["D"].AsDictionary()["OFF"].GetLayout() == null)
            {
                mCatalogOCProperties["D"].AsDictionary().Set("OFF", new DirectPdfArray(mCatalogOCProperties));
            }
        }

        /// <summary>
        /// Reads the catalog's Pages entry and passes it to the overload below.
        /// </summary>
        private int GetPageCount(Document doc)
        {
            IContentStream2 catalog = doc.EngineDocument.GetCatalog().AsDictionary()["Pages"].GetDocument();
            return GetPageCount(catalog);
        }

        /// <summary>
        /// Returns 1 when the object's Type attribute string is "OCMD". Otherwise it returns the
        /// integer stored under Count1.
        /// </summary>
        private int GetPageCount(IContentStream2 obj)
        {
            bool is_an_ocmd_dict = false;
            INamedObjectCollection objDict = obj.AsDictionary();
            if (objDict != null)
            {
                if (objDict.ContainsKey("Type") && objDict["Type"].GetAttributes() != null &&
                    objDict["Type"].GetAttributes().ToString() == "OCMD")
                {
                    is_an_ocmd_dict = true;
                }
            }

            if (is_an_ocmd_dict)
            {
                return 1;
            }
            else
            {
                return obj.AsDictionary()["Count1"].GetSource().ToInt();
            }
        }

        /// <summary>
        /// Reads an array slot as text. It uses the action text when present, otherwise the
        /// attribute string, and returns null when neither exists.
        /// </summary>
        private string GetStringAt(IItemList3 ocgs, int i)
        {
            string key = null;
            if (ocgs[i].GetAction() != null)
            {
                key = ocgs[i].GetAction().GetText();
            }
            else if (ocgs[i].GetAttributes() != null)
            {
                key = ocgs[i].GetAttributes().ToString();
            }

            return key;
        }

        /// <summary>
        /// Name-tree arrays alternate key and value, so only even offsets from start are read. The
        /// result is the first key that sorts after key, or a position at or past the end. For
        /// example, with ["a", x, "c", y] and key "b", the result is 2. A null entry stops the
        /// scan. string.CompareOrdinal compares raw character codes, so the order does not depend
        /// on the current culture.
        /// </summary>
        private int FindInsertIndex(IItemList3 ocgs, string key, int start)
        {
            // Locate the first appearance of an element greater than target string
            // Insert at that position
            int i;

            // With an odd count such as 3, i steps 0, 2, 4, so the result can exceed the count by
            // one. Callers treat any result past the count as an append.
            for (i = start; i < ocgs.GetCount(); i += 2)
            {
                string s = GetStringAt(ocgs, i);

                if (s == null || string.CompareOrdinal(s, key) > 0)
                {
                    break;
                }
            }

            return i;
        }

        /// <summary>
        /// Copies each entry of a dictionary into a flat key/value array in ordinal key order. A
        /// copied value that has no document is wrapped in a new indirect object with the next
        /// object id and generation 0.
        /// </summary>
        private void InsertNamedItems(INamedObjectCollection targetOrder, IItemList3 ocgs, IObjectCopier matter)
        {
            int insert_pos = 0;
            foreach (string key in targetOrder.GetKeys())
            {
                IDocumentObject item_ = matter.Copy(targetOrder[key]);
                if (item_.GetDocument() == null)
                {
                    item_ = new PdfIndirectObject(ocgs, ocgs.GetStyle().GetNextObjectId(), 0, item_);
                }

                // The search resumes from the previous position, so placement depends on key
                // enumeration order. For example, with ["b", x] and keys "c" then "a": "c" lands
                // at 2, then the search for "a" starts at 2, stops at "c", and "a" is inserted
                // there after "b".
                insert_pos = FindInsertIndex(ocgs, key, insert_pos);
                if (insert_pos > ocgs.GetCount())
                {
                    ocgs.Add(new PdfString(ocgs, key));
                    ocgs.Add(item_);
                }
                else
                {
                    ocgs.Insert(new PdfString(ocgs, key), insert_pos);
                    ocgs.Insert(item_, insert_pos + 1);
                }
            }
        }


        /// <summary>
        /// Walks the source array two slots at a time, treating each even slot as a key and the
        /// next slot as its value. Keys found in lookupDic are renamed before insertion, and a
        /// trailing key with no following slot leaves item_ null.
        /// </summary>
        private void CopyNameTree(IItemList3 sourceocgs, IItemList3 ocgs, IObjectCopier matter, System.Collections.Generic.Dictionary<string, string> lookupDic)
        {
            int i = 0;
            string key;
            int insert_pos = 0;
            for (i = 0; i < sourceocgs.GetCount(); i += 2)
            {
                key = GetStringAt(sourceocgs, i);
                if (lookupDic != null)
                {
                    string lookupval;
                    if (key != null && lookupDic.TryGetValue(key, out lookupval))
                    {
                        key = lookupval;
                    }
                }

                IDocumentObject item_ = null;
                if (i + 1 < sourceocgs.GetCount())
                {
                    item_ = matter.Copy(sourceocgs[i + 1]);
                }

                // When key is null, CompareOrdinal is positive for every non-null string, so the
                // pair goes in at insert_pos.
                insert_pos = FindInsertIndex(ocgs, key, insert_pos);
                if (insert_pos > ocgs.GetCount())
                {
                    ocgs.Add(new PdfString(ocgs, key));
                    ocgs.Add(item_);
                }
                else
                {
                    ocgs.Insert(new PdfString(ocgs, key), insert_pos);
                    if (item_ != null)
                    {
                        ocgs.Insert(item_, insert_pos + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value stored under key. When the key is missing, it returns null unless
        /// create_new is set; then it stores a new dictionary or array wrapped in an indirect
        /// object and returns the unwrapped value. owner is read only when creating, which is why
        /// source lookups pass null.
        /// </summary>
        private IDocumentObject GetOrCreateEntry(INodeBase owner, INamedObjectCollection parentdict, string key, System.Type itemType, bool create_new)
        {
            IDocumentObject entry = null;
            if (!parentdict.ContainsKey(key))
            {
                if (create_new)
                {
                    if (itemType == typeof(INamedObjectCollection))
                    {
                        entry = new PdfDictionary(owner);
                    }

                    if (itemType == typeof(IItemList3))
                    {
                        entry = new DirectPdfArray(owner);
                    }

                    IContentStream2 newEntry = new PdfIndirectObject(owner, owner.GetStyle().GetNextObjectId(), 0, entry);
                    parentdict.Set(key, newEntry);
                }
            }
            else
            {
                entry = parentdict[key];
            }

            return entry;
        }

        /// <summary>
        /// Follows the keys as a path, treating every key but the last as a dictionary and creating
        /// it when create_new allows. It returns null as soon as a step is missing or not a
        /// dictionary. For example, { "OCProperties", "D", "OCGs" } ends at D's OCGs entry.
        /// </summary>
        private IDocumentObject GetOrCreateEntry(INodeBase owner, INamedObjectCollection parentDict, string[] keys, System.Type itemType, bool create_new)
        {
            for (int i = 0; i < keys.Length - 1; i++)
            {
                IDocumentObject subDict = GetOrCreateEntry(owner, parentDict, keys[i], typeof(INamedObjectCollection), create_new);
                if (subDict == null)
                {
                    return null;
                }

                parentDict = subDict.AsDictionary();
                if (parentDict == null)
                {
                    return null;
                }
            }

            return GetOrCreateEntry(owner, parentDict, keys[keys.Length - 1], itemType, create_new);
        }

        /// <summary>
        /// An Order array is copied and ends the work, so RBGroups is read only when Order is
        /// absent. Each RBGroups element that reads as a dictionary is searched the same way, and a
        /// dictionary with neither key adds nothing.
        /// </summary>
        private void CopyNameTree(INamedObjectCollection sourcedic, IItemList3 ocgs, IObjectCopier matter, System.Collections.Generic.Dictionary<string, string> lookupDic)
        {
            if (sourcedic.ContainsKey("Order"))
            {
                CopyNameTree(sourcedic["Order"].GetLayout(), ocgs, matter, lookupDic);
                return;
            }

            if (sourcedic.ContainsKey("RBGroups"))
            {
                foreach (IDocumentObject itm in sourcedic["RBGroups"].GetLayout())
                {
                    IDocumentObject projectedPram_;
                    if (itm.AsDictionary() == null)
                    {
                        continue;
                    }

                    projectedPram_ = itm;
                    CopyNameTree(projectedPram_.AsDictionary(), ocgs, matter, lookupDic);
                }
            }
        }

        /// <summary>
        /// Merge oc properties.
        /// </summary>
        /// <param name="source">document object from which OC config will be read.</param>
        /// <param name="target">document object to which OC config will be merged.</param>
        /// <param name="matter">deep copy master.</param>
        private void MergeNamedDestinations(Document source, Document target, IObjectCopier matter, System.Collections.Generic.Dictionary<string, string> lookupDic)
        {
            INamedObjectCollection sourceCatalogDic = source.EngineDocument.GetCatalog().AsDictionary();
            INamedObjectCollection targetCatalogDic = target.EngineDocument.GetCatalog().AsDictionary();
            INodeBase targetCatalog = targetCatalogDic;

            INamedObjectCollection sourceOCPropertiesDic = null;
            IDocumentObject opt_item = GetOrCreateEntry(null, sourceCatalogDic, new string[] { "OCProperties", "D" }, typeof(INamedObjectCollection), false);
            if (opt_item != null)
            {
                sourceOCPropertiesDic = opt_item.AsDictionary();
            }

            if (sourceOCPropertiesDic != null)
            {
                IItemList3 targetdeepestocgs = GetOrCreateEntry(targetCatalog, targetCatalogDic, new string[] { "OCProperties", "D", "OCGs" }, typeof(IItemList3), true).GetLayout();
                CopyNameTree(sourceOCPropertiesDic, targetdeepestocgs, matter, lookupDic);
                return;
            }

            if (sourceCatalogDic.ContainsKey("OCProperties"))
            {
                IDocumentObject sourceocitem = sourceCatalogDic["OCProperties"];
                if (sourceocitem.AsDictionary() != null)
                {
                    IItemList3 targetdeepestocgs = GetOrCreateEntry(targetCatalog, targetCatalogDic, new string[] { "OCProperties", "OCGs" }, typeof(IItemList3), true).GetLayout();
                    InsertNamedItems(sourceocitem.AsDictionary(), targetdeepestocgs, matter);
                }
            }
        }

        /// <summary>
        /// Merge a specific part of the OCProperties dictionary.
        /// </summary>
        /// <param name="source">document object from which OC config will be read.</param>
        /// <param name="target">document object to which OC config will be merged.</param>
        /// <param name="matter">deep copy master.</param>
        /// <param name="key">key target dictionary.</param>
        private void MergeNameTree(Document source, Document target, IObjectCopier matter, string key, System.Collections.Generic.Dictionary<string, string> lookupDic)
        {
            INamedObjectCollection sourceCatalogDic = source.EngineDocument.GetCatalog().AsDictionary();
            INamedObjectCollection targetCatalogDic = target.EngineDocument.GetCatalog().AsDictionary();
            INodeBase targetCatalog = targetCatalogDic;

            INamedObjectCollection sourceCatalogOcPropertiesDictionary = null;
            IDocumentObject opt_item = GetOrCreateEntry(null, sourceCatalogDic, new string[] { "OCProperties", key }, typeof(INamedObjectCollection), false);
            if (opt_item != null)
            {
                sourceCatalogOcPropertiesDictionary = opt_item.AsDictionary();
            }

            if (sourceCatalogOcPropertiesDictionary != null)
            {
                IItemList3 targetdeepestocgs = GetOrCreateEntry(targetCatalog, targetCatalogDic, new string[] { "OCProperties", key, "OCGs" }, typeof(IItemList3), true).GetLayout();
                CopyNameTree(sourceCatalogOcPropertiesDictionary, targetdeepestocgs, matter, lookupDic);
                return;
            }
        }

        /// <summary>
        /// Merge in OCGs dictionary under OCProperties in catalog dictionary.
        /// </summary>
        /// <param name="source">Source document.</param>
        /// <param name="target">Target document.</param>
        /// <param name="matter">deep_copy_helper.</param>
        private void MergeAttachments(Document source, Document target, IObjectCopier matter)
        {
            MergeNameTree(source, target, matter, "OCGs", null);
        }

        /// <summary>
        /// Returns the first direct child whose Title equals header with ordinal, case-sensitive
        /// string equality, or null when none does.
        /// </summary>
        private DraneZo.OutlineItemCollection FindOutlineItem(DraneZo.OutlineCollection childItems, string header)
        {
            DraneZo.OutlineItemCollection heading;

            foreach (DraneZo.OutlineItemCollection item in childItems)
            {
                if (item.Title == header)
                {
                    heading = item;
                    return heading;
                }
            }

            return null;
        }

        /// <summary>
        /// Compares by the first kind of value that both objects have: action text, then attribute
        /// string, then a number within 0.00001. For example, 1.000004 and 1.0 are equal. Objects
        /// of different kinds compare unequal.
        /// </summary>
        private bool AreValuesEqual(IDocumentObject targetObj, IDocumentObject sourceObj)
        {
            if (targetObj.GetAction() != null && sourceObj.GetAction() != null)
            {
                return targetObj.GetAction().GetText().Equals(sourceObj.GetAction().GetText());
            }
            else if (targetObj.GetAttributes() != null && sourceObj.GetAttributes() != null)
            {
                return targetObj.GetAttributes().ToString().Equals(sourceObj.GetAttributes().ToString());
            }
            else if (targetObj.GetSource() != null && sourceObj.GetSource() != null)
            {
                return Math.Abs((targetObj.GetSource().ToDouble() - sourceObj.GetSource().ToDouble())) < 0.00001;
            }

            return false;
        }

        /// <summary>
        /// Equal only when both dictionaries exist, have the same key count, and every target key
        /// has a source value that AreValuesEqual accepts. Two null dictionaries are therefore not
        /// equal.
        /// </summary>
        private bool AreDictionariesEqual(INamedObjectCollection targetDict, INamedObjectCollection sourceDict)
        {
            if (targetDict != null && sourceDict != null)
            {
                if (targetDict.GetKeys().Count != sourceDict.GetKeys().Count)
                {
                    return false;
                }

                foreach (string targetKey in targetDict.GetKeys())
                {
                    IDocumentObject targetObj = targetDict[targetKey];
                    IDocumentObject sourceObj = sourceDict[targetKey];
                    if (targetObj == null || sourceObj == null)
                    {
                        return false;
                    }

                    if (!AreValuesEqual(targetObj, sourceObj))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Outlines are compared only by their A action dictionaries. An item whose A lookup yields
        /// null never matches.
        /// </summary>
        private bool AreOutlinesEqual(OutlineItemCollection target, OutlineItemCollection source)
        {
            IDocumentObject targetAction = target.EngineObject.AsDictionary()["A"];
            IDocumentObject sourceAction = source.EngineObject.AsDictionary()["A"];
            if (targetAction == null || sourceAction == null)
                return false;
            return AreDictionariesEqual(targetAction.AsDictionary(), sourceAction.AsDictionary());
        }
    }
}
