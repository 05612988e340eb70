/*
 * Adds document-level services to the PDF document class: size-optimization switches that live in
 * the resource optimizer, reading catalog values, page labels, freeing caches, XML export and XML
 * binding of page data, finding objects by id, detecting and applying repairs, and reading and
 * writing XMP metadata. Every BindXml overload ends in BindXml(Stream), which walks Page elements
 * in order and fills existing pages before appending new ones. IsRepairNeeded and Repair share the
 * same helpers (CollectUnusedOperators, GetBadFonts, CheckObjectReferences), so both use the same
 * tests. Repair then removes or rewrites what IsRepairNeeded only reports. CheckObjectReferences
 * can delete references while marking, so the check path may also change the object table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Operators;
using DraneZo.Optimization;

namespace DraneZo
{
    /// <summary>
    /// Represents a PDF document.
    /// </summary>
    public sealed partial class Document : IDisposable, IDocumentContainer, IOwnerHolder
    {
        /// <summary>
        /// Builds a new PdfOptimizer on each call and returns the dictionary its Optimize produces,
        /// so no optimizer state carries over between calls.
        /// </summary>
        internal Dictionary<int, int> GetOptimizationMap(OptimizationOptions options)
        {
            return new PdfOptimizer(this).Optimize(options);
        }

        /// <summary>
        /// Same as the overload above, but runs every optimization that OptimizationOptions.All()
        /// enables.
        /// </summary>
        internal Dictionary<int, int> GetOptimizationMap()
        {
            return new PdfOptimizer(this).Optimize(OptimizationOptions.All());
        }

        /// <summary>
        /// Gets or sets a value indicating whether to optimize the document size. The document will be optimized when performing the <see cref="Document.Save()"/> or <see cref="Document.Save(System.IO.Stream, SaveFormat)"/>> methods.
        /// </summary>
        /// <value>Default value is <see langword="false"/>.</value>
        /// <remarks>This property will return correct value for all conformance levels.</remarks>
        public bool OptimizeSize
        {
            get
            {
                // The flag is stored in the resource optimizer rather than in a field of this
                // class, so the getter and setter only pass through.
                return this.GetResourceOptimizer().IsOptimizeSize();
            }
            set
            {
                this.GetResourceOptimizer().SetOptimizeSize(value);
            }
        }

        /// <summary>
        ///  Get and set reusing page content mode in OptimizeSize.
        /// </summary>
        public bool AllowReusePageContent
        {
            get
            {
                // Read from the resource optimizer, like OptimizeSize. The setting only takes
                // effect as part of size optimization.
                return this.GetResourceOptimizer().IsAllowReusePageContent();
            }
            set
            {
                this.GetResourceOptimizer().SetAllowReusePageContent(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore errors when processing corrupted PDFs.
        /// </summary>
        /// <value>Default value is <see langword="false"/>. It's not recommended to change this setting. You may achieve unpredictable results. Also changing the value to <see langword="true"/> may influence on performance. This property will return correct value for all conformance levels.</value>
        public bool IgnoreCorruptedObjects
        {
            get
            {
                // Passes through to the resource optimizer. This class keeps no copy of the value.
                return this.GetResourceOptimizer().IsIgnoredCorruptedObjects();
            }
            set
            {
                this.GetResourceOptimizer().SetIgnoreCorruptedObjects(value);
            }
        }

        #region CustomProperty
        /// <summary>
        /// Gets single cataloge value, usually custom value
        /// </summary>
        public object GetCatalogValue(string key)
        {
            // A null or empty key returns null before the file is touched.
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            // Returns null when no file is loaded or the catalog dictionary is missing, so callers
            // never get an exception for a document without a catalog.
            if (coreDocument.GetFile() == null)
            {
                return null;
            }
            INamedNodeCollection catalogDictionary = coreDocument.GetFile().GetDictionary();
            if (catalogDictionary == null)
            {
                return null;
            }
            if (!catalogDictionary.Contains(key))
            {
                return null;
            }
            // The returned value depends on the entry's type. A dictionary returns its GetValue
            // result. A string, name, boolean or null object returns its ToString text. A number
            // returns its numeric value. Any other type, such as an array or stream, falls through
            // to null.
            PdfObject value = catalogDictionary[key];

            if (value is PdfDictionary)
            {
                return (value as PdfDictionary).GetValue();
            }

            if (value is PdfString || value is PdfName || value is PdfBooleanValue || value is PdfNullValue)
            {
                return value.ToString();
            }

            if (value is PdfNumber)
            {
                return value.AsNumber().GetValue();
            }
            return null;
        }
        #endregion

        private static void NotifyHandlers(Document d, string fontName)
        {
            // Looks the font up by name through the normalizer. A font that is not found, or one
            // with no family name, ends the method without touching any annotation.
            var font = FontNameNormalizer.GetInstance().FindFont(fontName, false, true);
            if (font == null || String.IsNullOrEmpty(font.GetFamilyName())) return;

            AnnotationItem item;
            // The family-name object is created once and shared by every annotation item updated
            // in the loop.
            INamedValue familyName = PdfObjectFactory.CreateName(font.GetFamilyName());
            foreach (ITextRenderingState state in DocumentLocator.For(d).GetRenderingStates())
            {
                // Null or deleted rendering states are skipped. Of the remaining states, only
                // those that are AnnotationItem instances receive the font.
                if (state == null || state.IsDeleted()) continue;

                item = state as AnnotationItem;

                if (item != null)
                    item.SetFont(font, familyName);
            }
        }

        private static void RebuildPageTree(PageCollection pages)
        {
            // Builds the page tree again from the collection's root node. No other state is kept.
            new PageTreeBuilder(pages.PagesRoot).Build();
        }

        #region PageLabels
        /// <summary>
        /// Gets the collection of page labels.
        /// </summary>
        public PageLabelCollection PageLabels
        {
            get
            {
                // Created lazily from the catalog dictionary on first access and reused on every
                // later access.
                if (this.pageLabels == null)
                {
                    this.pageLabels = new PageLabelCollection(this.coreDocument.GetFile().GetDictionary());
                }
                return this.pageLabels;
            }
        }
        #endregion

        #region FreeMemory()
        /// <summary>
        /// Clears cached data to free memory. This method is not guaranteed to free all the memory.
        /// </summary>
        public void FreeMemory()
        {
            // Clears the resource cache and the page store's memory, and drops cached forms. The
            // stream cache is cleared only when the core document is a DocumentWriter.
            this.resourceCache.Clear();
            this.pageStore.FreeMemory();
            // A new dictionary is assigned instead of clearing the old one, so any code still
            // holding the previous dictionary keeps its entries.
            this.cachedObjects = new Dictionary<string, CachedForm>();
            var cc = this.coreDocument as DocumentWriter;
            if (cc != null)
            {
                cc.StreamCache.Clear();
            }
        }
        #endregion FreeMemory()

        #region Add annotation

        internal void AddAnnotation(Annotation annotation)
        {
            // Annotations are appended in order with no duplicate check, so the same annotation
            // added twice is updated twice by RefreshAnnotations.
            this.annotationList.Add(annotation);
        }

        internal void RefreshAnnotations()
        {
            // Calls Update on every registered annotation in the order it was added.
            foreach (Annotation ann in this.annotationList)
            {
                ann.Update();
            }
        }

        #endregion

        #region SaveXml
        /// <summary>
        /// Write Xml-data from document to file.
        /// </summary>
        /// <param name="file">File name.</param>
        public void SaveXml(string file)
        {
            // The path is normalized before the writer is created. XmlTextWriter creates the file,
            // or overwrites it if it exists.
            file = SecureStringUtil.NormalizeFilePath(file);
            XmlTextWriter w = new XmlTextWriter(file, Encoding.UTF8);
            try
            {
                // The declaration is written as a processing instruction, with the text given
                // here.
                w.WriteProcessingInstruction("xml", "version = \"1.0\" encoding=\"utf-8\" ");
                w.WriteStartElement("Root");
                // The Version attribute on Root is fixed at "2.0".
                w.WriteAttributeString("Version", "2.0");
                // PageInfo is written only when it is not empty. BindXml reads a PageInfo element
                // if one is present.
                if (!PageInfo.IsEmpty())
                    PageInfo.WriteElementXml(w);
                // Pages are written in collection order. BindXml(Stream) maps Page elements back
                // onto pages in this same order.
                foreach (Page page in this.Pages)
                {
                    page.WriteElementXml(w);
                }
                w.WriteEndElement();
            }
            finally
            {
                // Closing in finally releases the file handle even if writing a page throws.
                w.Close();
            }
        }
        #endregion

        /// <summary>
        /// Searches linearly and returns the first match. For each paragraph it compares the
        /// paragraph id, then the anchors of a TextFragment's segments, then delegates to
        /// Table.FindParagraphById. Ids are compared with string ==, so the match is exact and
        /// case-sensitive.
        /// </summary>
        internal static object FindParagraphObject(string id, Paragraphs paragraphs)
        {
            foreach (BaseParagraph bp in paragraphs)
            {
                if (bp.GetId() == id)
                {
                    return bp;
                }

                if (bp is TextFragment)
                {
                    foreach (TextSegment segment in (bp as TextFragment).Segments)
                    {
                        if (segment.GetAnchor() == id)
                        {
                            return segment;
                        }
                    }
                }

                if (bp is Table)
                {
                    // Only a non-null result from the table ends the search. Otherwise the loop
                    // continues with the next paragraph.
                    object obj = (bp as Table).FindParagraphById(id);
                    if (obj != null)
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        #region GetObjectById
        /// <summary>
        /// Return object with the id, may be page, table, textframgent, textsegment.
        /// </summary>
        /// <param name="id">Object id.</param>
        /// <returns>Object.</returns>
        public object GetObjectById(string id)
        {
            // For each page in order, checks the page id, then the header, then the footer, then
            // the page's paragraphs, and returns the first hit. A match on page 1 therefore hides
            // a duplicate id on page 2.
            foreach (Page pg in this.Pages)
            {
                if (pg.GetId() == id)
                {
                    return pg;
                }

                //search in header and footer
                object input = null;
                // input stays null when the page has no header, so the footer is still searched.
                if (pg.Header != null)
                {
                    input = pg.Header.GetObjectById(id);
                }

                if (input != null)
                {
                    return input;
                }

                if (pg.Footer != null)
                {
                    input = pg.Footer.GetObjectById(id);
                }

                if (input != null)
                {
                    return input;
                }

                // Body paragraphs are searched last, after the header and footer of the same page.
                input = FindParagraphObject(id, pg.Paragraphs);
                if (input != null)
                {
                    return input;
                }
            }

            // Returns null when no page, header, footer or paragraph has the id.
            return null;
        }
        #endregion

        #region BindXml
        /// <summary>
        /// Load data from xml and txs.
        /// </summary>
        /// <param name="file">XML Document file.</param>
        public void BindXml(string @file)
        {
            // Normalizes the path, opens the file for reading and hands the stream to
            // BindXml(Stream).
            file = SecureStringUtil.NormalizeFilePath(file);
            BindXml(File.OpenRead(@file));
        }
        #endregion

        #region IsRepairNeeded()
        /// <summary>
        /// Checks if the file can be automatically repaired.
        /// </summary>
        /// <sample description="In this example it is determined if the document has to be repaired.">
        /// <code>
        /// Document pdf = new Document("source.pdf");
        /// Document.RepairOptions options;
        /// if (pdf.IsRepairNeeded(out options))
        ///    pdf.Repair(options);
        /// </code>
        /// </sample>
        /// <returns>True if the document should be repaired.</returns>
        public bool IsRepairNeeded(out RepairOptions options)
        {
            // options is always a new default RepairOptions; none of the checks below change it.
            // The checks run in order (corruption flag, unused operators, bad fonts, unreachable
            // watermarks) and the method returns at the first that matches.
            options = new RepairOptions();
            // The object table is cast to DocumentRegistry with as, so the corruption test depends
            // on the table being that type.
            if ((coreDocument.GetFile().GetObjects() as DocumentRegistry).IsCorrupted())
            {
                return true;
            }
            if (HasUnusedOperators())
            {
                return true;
            }
            if (HasBadFonts())
            {
                return true;
            }
            // Each entry maps an object number to whether it was reached from the AcroForm fields.
            // This call may also delete references it cannot find in the map.
            var ap = CheckObjectReferences();
            foreach (var item in ap)
            {
                // Objects reached from a form field are never candidates.
                if (item.Value)
                    continue;
                // The lookup uses generation 0, whereas CheckObjectReferences used the recorded
                // generation when it built the map.
                var annObj = coreDocument.GetFile().GetObjects().GetXRef(item.Key, 0);
                if (annObj == null)
                    continue;
                var annStream = annObj.GetNext() as Appearance;
                // Only an unreachable object that is an Appearance and whose stream dictionary has
                // a Subtype name of Watermark makes a repair needed.
                if (annStream == null || !annStream.AsStream().GetStreamDictionary().Contains("Subtype") || annStream.AsStream().GetStreamDictionary()["Subtype"].AsName().GetName() != "Watermark")
                    continue;
                return true;
            }

            return false;
        }
        #endregion

        #region Repair()
        /// <summary>
        /// Tries to fix the problems that prevent a file from being properly opened.
        /// </summary>
        /// <sample description="In this example it is determined if the document has to be repaired and then it is repaired.">
        /// <code>
        /// Document pdf = new Document("source.pdf");
        /// Document.RepairOptions options;
        /// if (pdf.IsRepairNeeded(out options))
        ///    pdf.Repair(options);
        /// </code>
        /// </sample>
        public void Repair(RepairOptions options = null)
        {
            // A null options argument gets default RepairOptions, so Repair() with no argument
            // behaves like Repair(new RepairOptions()).
            if (options == null)
                options = new RepairOptions();

            // When RestoreIndirectObjectGenerations is set, ObjectReferenceTracker runs over the
            // document. Otherwise the registry's actualized objects are cleared.
            if (options.RestoreIndirectObjectGenerations)
            {
                new ObjectReferenceTracker(this).Run();
            }
            else
            {
                (this.coreDocument.GetFile().GetObjects() as DocumentRegistry).ClearActualizedObjects();
            }

            // Repairs run in a fixed sequence: unused operators, then unreachable watermark
            // objects, then font encodings, then annotation rectangles.
            RemoveUnusedOperators();

            // The reachability map is built again here, not reused from IsRepairNeeded, so it
            // reflects the state after the steps above.
            var annsToDelete = CheckObjectReferences();
            foreach (var i in annsToDelete)
            {
                if (!i.Value)
                {
                    var objXref = this.coreDocument.GetFile().GetObjects().GetXRef(i.Key, 0);
                    if (objXref != null)
                    {
                        var ao = objXref.GetNext() as Appearance;
                        if (ao != null && ao.AsStream().GetStreamDictionary().Contains("Subtype") && ao.AsStream().GetStreamDictionary()["Subtype"].AsName().GetName() == "Watermark")
                        {
                            // Deletes the cross-reference entry of each unreachable Watermark
                            // appearance, matched by the same test IsRepairNeeded uses.
                            this.coreDocument.GetFile().GetObjects().Delete(objXref);
                        }
                    }
                }
            }

            FixSmallFontSizes();
            NormalizeAnnotationRects();
        }
        #endregion

        private void NormalizeAnnotationRects()
        {
            foreach (Page page in Pages)
            {
                foreach (Annotation annot in page.Annotations)
                {
                    // The clamped rectangle is assigned back through the Rect setter so the
                    // annotation receives the new bounds.
                    Rectangle rect = annot.Rect;
                    rect.ClampToShortRange();
                    annot.Rect = rect;
                }
            }
        }

        /// <summary>
        /// For every node GetBadFonts reports, rewrites an Encoding value below -310 to -300. For
        /// example, -400 becomes -300, while -310 stays unchanged because the test is strictly less
        /// than.
        /// </summary>
        private void FixSmallFontSizes()
        {
            foreach (Page page in Pages)
            {
                // Pages without resources are skipped; GetBadFonts itself also returns an empty
                // list for them.
                if (page.Resources == null)
                {
                    continue;
                }

                if (page.Resources.Fonts != null)
                {
                    foreach (IDomNode font in GetBadFonts(page))
                    {
                        var name = font.GetLastChild().ToString();
                        INamedNodeCollection dict = font.GetDictionary();
                        if (dict.Contains("Encoding"))
                        {
                            int val = dict.Get("Encoding").AsNumber().ToInt32();
                            // Repeats the test GetBadFonts already applied to the same node: the
                            // name contains "TimesNewRoman" and the value is below -310.
                            if (name.Contains("TimesNewRoman") && val < -310)
                            {
                                dict.Set("Encoding", new PdfNumber(-300d));
                            }
                        }
                    }
                }
            }
        }

        private bool HasBadFonts()
        {
            // Stops at the first page that has any matching font. Null pages are skipped.
            foreach (Page page in Pages)
            {
                if (page == null)
                {
                    continue;
                }

                if (page.Resources != null && page.Resources.Fonts != null && GetBadFonts(page).Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collects the character-map node of each font's active program, not the Font itself. A
        /// node qualifies when its last child's text contains "TimesNewRoman" and its Encoding
        /// number is below -310. A page with no resources or no fonts yields an empty list.
        /// </summary>
        private List<IDomNode> GetBadFonts(Page page)
        {
            List<IDomNode> retList = new List<IDomNode>();
            if (page.Resources != null)
            {
                if (page.Resources.Fonts != null)
                {
                    foreach (Font fnt in page.Resources.Fonts)
                    {
                        if (fnt != null)
                        {
                            // Fonts without an active program or without a character map are
                            // ignored.
                            if (fnt.GetActiveProgram() != null && fnt.GetActiveProgram().GetCharacterMap() != null)
                            {
                                var desc = fnt.GetActiveProgram().GetCharacterMap().GetLastChild().ToString();
                                INamedNodeCollection dict = fnt.GetActiveProgram().GetCharacterMap().GetDictionary();
                                if (dict.Contains("Encoding"))
                                {
                                    int val = dict.Get("Encoding").AsNumber().ToInt32();
                                    if (desc.Contains("TimesNewRoman") && val < -310)
                                    {
                                        retList.Add(fnt.GetActiveProgram().GetCharacterMap());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Works in two phases. It first collects unmatched EMC operators and unresolved Do
        /// operators from every page and the forms they draw, then removes them context by context.
        /// </summary>
        private void RemoveUnusedOperators()
        {
            Dictionary<ContentContext2, List<Operator>> fragments = new Dictionary<ContentContext2, List<Operator>>();
            bool needed = false;

            // Search ops.
            foreach (Page page in Pages)
            {
                // All pages share one fragments map, so a form drawn from several pages is scanned
                // only once and its operators are removed only once.
                if (page != null && CollectUnusedOperators(page, fragments))
                {
                    needed = true;
                }
            }

            // Returns without touching any content when no page reported anything.
            if (!needed)
            {
                return;
            }

            // Remove ops.
            foreach (var f in fragments.Keys)
            {
                var ops = fragments[f];
                // A context can have an empty list when only a nested form had operators to
                // remove. That form has its own entry in the map.
                if (ops.Count == 0)
                {
                    continue;
                }

                try
                {
                    // Suppressing updates batches the removals. Resuming in finally ensures
                    // updates are turned back on even if a Remove throws.
                    f.Contents.SuppressUpdate();

                    foreach (var op in ops)
                    {
                        f.Contents.Remove(op);
                    }
                }
                finally
                {
                    f.Contents.ResumeUpdate();
                }
            }
        }

        private bool HasUnusedOperators()
        {
            // A fresh map is used for each call. The scan stops at the first page that reports
            // something, and nothing is removed.
            Dictionary<ContentContext2, List<Operator>> fragments = new Dictionary<ContentContext2, List<Operator>>();

            foreach (Page page in Pages)
            {
                if (page == null)
                {
                    continue;
                }

                if (CollectUnusedOperators(page, fragments))
                {
                    return true;
                }
            }

            return false;
        }

        private bool CollectUnusedOperators(ContentContext2 containingObject, Dictionary<ContentContext2, List<Operator>> fragments)
        {
            // A context already in the map returns only whether its own list is non-empty. Adding
            // the entry before the walk also stops recursion when forms draw each other.
            if (fragments.ContainsKey(containingObject))
            {
                return fragments[containingObject].Count > 0;
            }

            List<Operator> list = new List<Operator>();
            fragments[containingObject] = list;

            // The stack counts open BMC operators. An EMC arriving with an empty stack is
            // unmatched and recorded. For example, BMC, EMC, EMC pops once and records the second
            // EMC.
            Stack<string> stack = new Stack<string>();
            bool innerResult = false;

            // Walk ops.
            foreach (Operator op in containingObject.Contents.GetOperators())
            {
                if (op.GetOperatorName() == FontNames.EMC)
                {
                    if (stack.Count == 0)
                    {
                        list.Add(op);
                    }
                    else
                    {
                        stack.Pop();
                    }
                }
                else if (op.GetOperatorName() == FontNames.BMC)
                {
                    stack.Push(op.GetOperatorName());
                }
                else if (op is Do)
                {
                    var name = (op as Do).Name;
                    if (containingObject.Resources.Forms.Contains(name))
                    {
                        if (CollectUnusedOperators(containingObject.Resources.Forms[name], fragments))
                        {
                            innerResult = true;
                        }
                    }
                    else if (!containingObject.Resources.Images.Contains(name))
                    {
                        list.Add(op);
                    }
                }
            }

            // True if this context recorded anything or any form it draws reported something.
            return innerResult || list.Count > 0;
        }

        private Dictionary<int, bool> CheckObjectReferences()
        {
            // Maps each object number in the used-in info to its entry, so the loop below can look
            // objects up with their recorded generation.
            var dict = new Dictionary<int, Annotation3>();
            foreach (Annotation3 item in this.coreDocument.GetFile().GetObjects().GetUsedInInfo())
            {
                dict[item.GetObjectNumber()] = item;
            }

            Dictionary<int, bool> annotationElement = new Dictionary<int, bool>();
            Annotation3 usedInInfo;
            // Walks object numbers from 0 up to and including GetSize. Each number is looked up
            // with its recorded generation, or 0 when it has none, and every one that resolves is
            // added as not yet reached (false).
            for (int i = 0; i <= this.coreDocument.GetFile().GetObjects().GetSize(); i++)
            {
                int version = 0;
                if (dict.TryGetValue(i, out usedInInfo))
                {
                    version = usedInInfo.GetGeneration();
                }

                var xref = this.coreDocument.GetFile().GetObjects().GetXRef(i, version);
                if (xref != null)
                {
                    annotationElement.Add(i, false);
                }
            }

            // Marks as reached every object reachable from the range of each AcroForm field.
            // Whatever stays false is unreachable from the form.
            foreach (ITextRange2 annP in this.coreDocument.GetAcroForm().GetFields().GetItems())
            {
                INamedNodeCollection annot = annP.GetRange();
                MarkReachableObjects(annot, ref annotationElement);
            }

            return annotationElement;
        }

        private void MarkReachableObjects(PdfObject annot, ref Dictionary<int, bool> dict)
        {
            // For a reference, the map key is the reference's GetDepth value. A reference whose
            // key is not in the map is deleted from the object table and not followed.
            if (annot.IsReference())
            {
                IFlowNode r = annot.AsReference();
                if (!dict.ContainsKey(r.GetDepth()))
                {
                    this.coreDocument.GetFile().GetObjects().Delete(r);
                    return;
                }
                // An already-marked entry returns at once, which stops cycles between objects that
                // refer to each other.
                if (dict[r.GetDepth()])
                    return;
                dict[r.GetDepth()] = true;
                // if Annotation was changed as array
                if (r.GetNext().IsArray())
                {
                    foreach (PdfObject annn in annot.AsArray())
                    {
                        MarkReachableObjects(annn, ref dict);
                    }
                }
                // if Anotation was changed as dictionary and has kids
                else if (r.GetNext().IsDictionary() || r.GetNext().IsStream())
                {
                    foreach (KeyValuePair<string, PdfObject> item in annot.GetDictionary())
                    {
                        MarkReachableObjects(item.Value, ref dict);
                    }
                }
            }
            else if (annot.IsArray())
            {
                foreach (PdfObject item in annot.AsArray())
                {
                    MarkReachableObjects(item, ref dict);
                }
            }
            // if Anotation was changed as dictionary and has kids
            else if (annot.IsDictionary() || annot.IsStream())
            {
                foreach (KeyValuePair<string, PdfObject> item in annot.GetDictionary())
                {
                    MarkReachableObjects(item.Value, ref dict);
                }
            }
        }

        #region BindXml 2 params
        /// <summary>
        /// Load XML-data to pdf's document using XSD file.
        /// </summary>
        /// <param name="xmlFile">XML Document file.</param>
        /// <param name="xslFile">XSD Stylesheet file.</param>
        public void BindXml(string xmlFile, string xslFile)
        {
            // The XML is either transformed by the stylesheet or, with a null xslFile, loaded and
            // saved again through SafeXmlDocument. Either way the result goes into a memory stream
            // that is bound like any other stream.
            MemoryStream stream = new MemoryStream();
            if (xslFile != null)
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(xslFile);
                transform.Transform(xmlFile, new XsltArgumentList(), stream);
            }
            else
            {
                SafeXmlDocument x = new SafeXmlDocument();
                x.Load(xmlFile);
                x.Save(stream);
            }

            // The stream must be rewound before binding because writing left its position at the
            // end, and the reader would otherwise see no data.
            stream.Position = 0;
            this.BindXml(stream);
            stream.Dispose();
        }
        #endregion

        #region BindXml 3 params
        /// <summary>
        /// Load XML-data to pdf's document using XSD file.
        /// </summary>
        /// <param name="xmlStream">XML Document stream.</param>
        /// <param name="xslStream">XSD Stylesheet stream.</param>
        public void BindXml(Stream xmlStream, Stream xslStream)
        {
            // Uses default XmlReaderSettings for the stylesheet reader.
            this.BindXml(xmlStream, xslStream, new XmlReaderSettings());
        }
        #endregion

        #region BindXml
        /// <summary>
        /// Load Xml-data from stream.
        /// </summary>
        /// <param name="xmlStream">XmlDocument stream.</param>
        /// <param name="xslStream">XslStylesheet stream.</param>
        /// <param name="settings">XmlReaderSettings</param>
        public void BindXml(Stream xmlStream, Stream xslStream, XmlReaderSettings settings)
        {
            MemoryStream stream = new MemoryStream();
            if (xslStream != null)
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                // Turns off DTD processing on the caller's settings object itself, so the change
                // remains after this method returns.
                settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                transform.Load(System.Xml.XmlReader.Create(xslStream, settings));
                // The XML input reader is created without the supplied settings. Only the
                // stylesheet reader uses them.
                transform.Transform(System.Xml.XmlReader.Create(xmlStream), System.Xml.XmlWriter.Create(stream));
            }
            else
            {
                SafeXmlDocument x = new SafeXmlDocument();
                x.Load(xmlStream);
                x.Save(stream);
            }

            stream.Position = 0;
            this.BindXml(stream);
            stream.Dispose();
        }
        #endregion

        #region BindXml
        /// <summary>
        /// Load Xml-data from stream.
        /// </summary>
        /// <param name="stream">Xml-data stream.</param>
        public void BindXml(Stream stream)
        {
            // The page count is captured before reading, so pages appended during binding are not
            // counted as existing ones.
            var pagesCount = this.Pages.Count;
            
            int page = 0;
            XmlTextReader r = new XmlTextReader(stream);
            try
            {
                // DTD processing is prohibited on this reader before the first Read.
                r.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                bool force = false;
                // When force is set, the loop examines the node the reader already stands on
                // instead of calling Read again.
                while (force || r.Read())
                {
                    force = false;
                    if (r.NodeType == XmlNodeType.Element)
                    {
                        switch (r.Name)
                        {
                            case "PageInfo":
                                this.PageInfo.ReadElementXml(r);
                                // After PageInfo reads its element, the next iteration examines
                                // the current node without advancing. The Page case does not set
                                // force, so the node after a page is passed over by Read.
                                force = true;
                                break;
                            case "Page":
                                // Pages are indexed from 1, hence page + 1. For example, with 2
                                // existing pages and 3 Page elements, elements fill pages 1 and 2,
                                // and the third calls Pages.Add. Element names other than PageInfo
                                // and Page are ignored.
                                var p = pagesCount > page ? this.Pages[page + 1] : this.Pages.Add();
                                page++;
                                p.ReadElementXml(r);
                                break;
                        }
                    }
                }
            }
            finally
            {
                r.Close();
            }
        }
        #endregion

        public void GetXmpMetadata(Stream stream)
        {
            // When the file has no metadata object, the method returns without writing anything to
            // the target stream.
            Appearance metadata = this.coreDocument.GetFile().GetMetadata();
            if (metadata == null)
                return;
            Stream metadataStream = metadata.AsStream().GetContent();
            // The content stream is rewound so the copy always starts at its first byte, even
            // after an earlier read.
            metadataStream.Seek(0, SeekOrigin.Begin);

            byte[] buffer = new byte[1024];
            int readBytes = 0;
            // Copies the data in 1024-byte chunks. The target stream is not rewound afterwards.
            while ((readBytes = metadataStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                stream.Write(buffer, 0, readBytes);
            }
        }

        public void SetXmpMetadata(Stream stream)
        {
            var file = this.coreDocument.GetFile();
            Appearance metdataObj = file.GetMetadata();
            // This new dictionary becomes the stream dictionary of the metadata stream when
            // SetData runs at the end of the method.
            INamedNodeCollection streamDictionary = new PdfDictionary((INodeContainer)file);
            streamDictionary.Set("Subtype", (PdfObject)PdfObjectFactory.CreateName("Metadata"));
            streamDictionary.Set(StringTable5.Lookup(-845039016), (PdfObject)PdfObjectFactory.CreateName(StringTable5.Lookup(-844165830)));
            // With no existing metadata, a new object is wrapped in an indirect object under the
            // next free number with generation 0 and stored under the catalog's Metadata key. This
            // happens before the XML is checked, so a later ArgumentException leaves the entry in
            // place.
            if (metdataObj == null)
            {
                metdataObj = new ItemWrapper((INodeContainer)file);
                IFlowNode io = new IPropertyOwner(
                    (INodeContainer)file,
                    file.GetObjects().GetNextNumber(),
                    0,
                    (PdfObject)metdataObj);
                file.GetDictionary().Set("Metadata", (PdfObject)io);
            }

            bool hasWrongCreatorTool = false;
            bool hasWrongProducer = false;
            try
            {
                SafeXmlDocument doc = new SafeXmlDocument();
                // The stream is rewound before parsing and again before the data is stored. It
                // must therefore support seeking.
                stream.Seek(0, SeekOrigin.Begin);
                doc.Load(stream);

                XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
                manager.AddNamespace("xap", "http://ns.adobe.com/xap/1.0/");
                manager.AddNamespace("pdf", "http://ns.adobe.com/pdf/1.3/");

                stream.Seek(0, SeekOrigin.Begin);
                string[] wrongPrefixes = new string[]
                                             {
                                                 "http://ns.adobe.com/xap/",
                                                 "http://crossref.org/",
                                                 "x-schema:",
                                                 "http://www.aiim.org/pdfa/"
                                             };
                XmlNodeList result = doc.SelectNodes("x:xmpmeta/rdf:RDF/rdf:Description/xap:CreatorTool", manager);
                XmlNodeList producers = doc.SelectNodes("x:xmpmeta/rdf:RDF/rdf:Description/pdf:Producer", manager);
                // Only the first CreatorTool value is tested. The flag is set when that value
                // starts with none of the listed prefixes.
                if (result.Count > 0)
                {
                    bool prefixFound = false;

                    string s = result[0].InnerText;
                    string[] arr;
                    arr = wrongPrefixes;
                    for (int i = 0; i < arr.Length; i++)
                    {
                        string wPr = arr[i];
                        if (s.StartsWith(wPr))
                        {
                            prefixFound = true;
                        }
                    }

                    if (!prefixFound)
                    {
                        hasWrongCreatorTool = true;
                    }
                }

                // The first Producer value gets the same prefix test as CreatorTool.
                if (producers.Count > 0)
                {
                    bool prefixFound = false;

                    string s = producers[0].InnerText;
                    string[] arr;
                    arr = wrongPrefixes;
                    for (int i = 0; i < arr.Length; i++)
                    {
                        string wPr = arr[i];
                        if (s.StartsWith(wPr))
                        {
                            prefixFound = true;
                        }
                    }

                    if (!prefixFound)
                    {
                        hasWrongProducer = true;
                    }
                }
            }
            catch (XmlException ex)
            {
                // Malformed XML is reported as an ArgumentException carrying the parse error. Any
                // other exception in this block is caught and ignored, which leaves both flags
                // false.
                throw new ArgumentException("XML is invalid.", ex);
            }
            catch (Exception)
            {
            }

            // CreatorTool is checked before Producer, so when both flags are set only the
            // CreatorTool message is raised.
            if (hasWrongCreatorTool)
            {
                throw new ArgumentException(
                    "Invalid Dublin Core metadata in the property CreatorTool\r\n" + "The namespace can't the standard namespace");
            }

            if (hasWrongProducer)
            {
                throw new ArgumentException(
                    "Invalid Dublin Core metadata in the property Producer\r\n" + "The namespace can't the standard namespace");
            }

            stream.Seek(0, SeekOrigin.Begin);
            ICodec2 codec;
            IBlockTransform transform;
            // An existing Filter entry selects both the codec and a transform by the filter's
            // name. Without one, no filter is used and the data is stored as given.
            if (((INamedNodeCollection)metdataObj).Contains("Filter"))
            {
                codec = ArrayFactory.CreateCodec(((INamedNodeCollection)metdataObj)["Filter"]);
                transform = CipherFactory.CreateTransform(((INamedNodeCollection)metdataObj)["Filter"].AsName().ToString());
            }
            else
            {
                codec = ArrayFactory.CreateCodec(FilterKind.None);
                transform = null;
            }

            Stream data;
            if (transform == null)
            {
                data = stream;
            }
            else
            {
                // When a transform applies, the whole input is copied into memory and transformed
                // in one call, with the new stream dictionary passed as an extra argument.
                MemoryStream ms1 = new MemoryStream();
                byte[] buffer1 = new byte[1024];
                long bytesRead1 = 0;

                while ((bytesRead1 = stream.Read(buffer1, 0, buffer1.Length)) > 0)
                {
                    ms1.Write(buffer1, 0, (int)bytesRead1);
                }

                data = new MemoryStream(transform.Transform(ms1.ToArray(), new object[] { streamDictionary }));
            }

            // Stores the data with the chosen codec and the new dictionary. It then marks the XMP
            // as modified, drops the cached metadata object and clears the file caches, so later
            // reads see the new content.
            metdataObj.AsStream().SetData(codec, streamDictionary, data);
            this.xmpModified = true;
            this.meta = null;
            file.ClearCaches();
        }
    }
}
