/*
 * Adds maintenance operations to the PDF document: releasing cached memory, exporting and
 * importing page content as XML, finding elements by ID, detecting and repairing structural
 * damage, and reading or replacing the XMP metadata stream. IsRepairNeeded and Repair share the
 * same detectors. ScanContentsForDamage finds unbalanced or unresolved content operators,
 * CollectDamagedFonts finds font programs whose value read as currentFontAscent is below -310, and
 * GetObjectUsage with MarkReachable finds cross-reference objects that no page reaches. Every
 * BindXml overload ends in BindXml(Stream), which walks the XML and binds PageInfo and Page
 * elements in document order. SetXmpMetadata checks the incoming XML before it writes the stream,
 * and then rebuilds the cross-reference data.
 */
namespace DraneZo
{
    using DraneZo.Annotations;
    using DraneZo.Text;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Xsl;


    /// <summary>
    /// Represents the PDF Document object. This class is entry point for new and existing PDF documents.
    /// </summary>
    /// <include file='DocumentDescr.xml' path='docBody/S' />
    /// <seealso cref="T:DraneZo.PageCollection " />
    public sealed partial class Document : IDisposable, IMemoryReleaser, ISettingsHolder
    {
        #region Public Methods and Operators

        /// <summary>
        /// Frees the memory for parts of the page which were already cached
        /// </summary>
        public void FreeMemory()
        {
            // Drops cached resources, the page-level caches and the entry cache. The entry cache
            // gets a fresh dictionary instead of being cleared, so any other holder of the old
            // instance keeps its contents.
            this.resourceCache.Clear();
            // clear whole cache for document
            this.pageCollection.FreeMemory();
            // create new cache
            this.cachedEntries = new Dictionary<string, CachedEntry>();

            // Only a core document of type PdfDocumentAccess has a pager to release; other core
            // document types skip this step.
            PdfDocumentAccess doc = this.coreDocument as PdfDocumentAccess;
            if (doc != null)
            {
                doc.Pager.ClearMemory();
            }
        }
        
        /// <summary>
        /// Adds the specified annotation to the list of all annotations in this document.
        /// </summary>
        /// <param name="annotation">The annotation to add.</param>
        internal void AddAnnotation(Annotation annotation)
        {
            // Annotations are kept in the order they are added, and UpdateAnnotations replays them
            // in that same order.
            this.annotationList.Add(annotation);
        }

        /// <summary>
        /// Calls ApplyOrderOfCreation on each registered annotation, in the order AddAnnotation
        /// received them.
        /// </summary>
        internal void UpdateAnnotations()
        {
            foreach (Annotation annotation in this.annotationList)
                annotation.ApplyOrderOfCreation();
        }

        /// <summary>
        /// Save Refference to xml document file
        /// </summary>
        /// <param name="file">Xml file path</param>
        /// <include file='DocumentDescr.xml' path='docBody/method[@name="SaveXml"]/*' />
        public void SaveXml(string file)
        {
            // The path passes through Utils.BuildFileName first, and the writer opens whatever
            // that returns.
            file = Utils.BuildFileName(file);

            // Written as UTF-8; Encoding.Default would be the ANSI code page on .NET Framework. The
            // finally block closes the writer even if writing fails, which can leave a partial file.
            XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8);
            try
            {
                // Xml description:
                // 1. PageInfo - document page info
                // 2. Page - page description
                writer.WriteProcessingInstruction(StringDecoder.Decode(-1297749808), StringDecoder.Decode(-1297259545));
                // Output layout: one processing instruction, one root element with one attribute,
                // then the PageInfo block when it is not empty, then each page's content in
                // collection order.
                writer.WriteStartElement(StringDecoder.Decode(-1298024398));
                writer.WriteAttributeString(StringDecoder.Decode(-1297748166), StringDecoder.Decode(-1297272497));
                // Skipping an empty PageInfo means BindXml later finds no PageInfo element and
                // leaves the current page info as it is.
                if (!this.PageInfo.IsEmpty())
                    this.PageInfo.WritePageInfo(writer);
                foreach (Page page in this.Pages)
                {
                    page.SaveXmlContent(writer);
                }
                writer.WriteEndElement();
            }
            finally
            {
                writer.Close();
            }
        }


        /// <summary>
        /// Searches one paragraph collection for an element ID and returns the first hit in list
        /// order. Each paragraph's own ID is checked first, then the segments of a TextFragment,
        /// then the cells of a Table. A matching paragraph ends the loop, while a segment or cell
        /// match returns at once. So if paragraph 1 holds a segment with the ID and paragraph 2
        /// itself has it, the segment wins. Returns null when nothing matches or the collection is
        /// empty.
        /// </summary>
        internal static object FindParagraphObject(string id, Paragraphs paragraphs)
        {
            BaseParagraph bp = null;
            foreach (BaseParagraph par in paragraphs)
            {
                if (par.GetElementId() == id)
                {
                    bp = par;
                    break;
                }                

                if (par is TextFragment)
                {
                    foreach (TextSegment segment in ((TextFragment)par).Segments)
                    {
                        if (segment.GetId() == id)
                        {
                            return segment;
                        }
                    }
                }

                // additional search inside the table
                if (par is Table)
                {
                    object cell = ((Table)par).GetCell(id);
                    if (cell != null)
                    {
                        return cell;
                    }
                }
            }
            
            // Reached only after the loop broke on a paragraph ID match, or finished without any
            // match.
            if (bp != null)
            {
                return bp;
            }

            return null;
        }

        /// <summary>
        /// Returns reference to object with specified ID
        /// </summary>
        /// <param name="id">Element ID</param>
        /// <returns>Object reference</returns>
        public object GetObjectById(string id)
        {            
            // Pages are searched in collection order, and the first hit anywhere on a page
            // returns. Within a page the order is the page's own ID, its header, its footer, then
            // its paragraphs, including text segments and table cells through FindParagraphObject.
            foreach (Page pageObj in this.Pages)
            {
                if (pageObj.GetElementId() == id)
                {
                    return pageObj;
                }

                // object is not the page itself - 
                // now search other sections
                object elementObj = null;

                // A missing header or footer is skipped; elementObj stays null, so the following
                // null check falls through.
                if (pageObj.Header != null)
                {
                    elementObj = pageObj.Header.GetElementById(id);
                }
                if (elementObj != null)
                {
                    return elementObj;
                }

                if (pageObj.Footer != null)
                {
                    elementObj = pageObj.Footer.GetElementById(id);
                }
                if (elementObj != null)
                {
                    return elementObj;
                }

                // search for the element inside the paragraphs
                elementObj = FindParagraphObject(id, pageObj.Paragraphs);
                if (elementObj != null)
                {
                    return elementObj;
                }
            }

            // Null when no page contains the ID, including when the document has no pages.
            return null;
        }

        /// <summary>
        /// Get page description from xml file and create pages in the document<br/>
        /// Process separately PageInfo element - page count, current page, ...
        /// </summary>
        /// <param name="file">Xml file path</param>
        /// <include file='DocumentDescr.xml' path='docBody/method[@name="BindXml"]/*' />
        public void BindXml(string file)
        {

            file = Utils.BuildFileName(file);

            // The file is opened for reading and handed to BindXml(Stream), which binds its Page
            // elements onto existing pages first.
            this.BindXml(File.OpenRead(file));
        }

        /// <summary>
        /// Check if the document repair is needed and fills in the options parameter.
        /// </summary>
        /// <param name="options">The parameter filled with repair options (if method returns true).</param>
        /// <returns>true if document repair is needed; otherwise, false.</returns>
        public bool IsRepairNeeded(out RepairOptions options)
        {
            // options is always a new default RepairOptions; the checks below decide only the
            // return value.
            options = new RepairOptions();

            // Checks run in a fixed order and the first positive one returns true: repair already
            // applied by the cross-reference reader, damaged content operators, damaged fonts,
            // then unreachable objects that match a dictionary test.
            if ((this.coreDocument.GetDocumentNode().XrefTable() as IPdfDocumentReader).IsRepairApplied())
            {
                return true;
            }

            if (HasDamagedContents())
            {
                return true;
            }

            if (HasDamagedFonts())
            {
                return true;
            }

            // Only objects present in the cross-reference table but not reached from any page are
            // examined; reached ones carry true and are skipped.
            var objectUsage = GetObjectUsage();
            foreach (var kvp in objectUsage)
            {
                if (kvp.Value)
                {
                    continue;
                }

                // This lookup uses generation 0 for every object number.
                IListNode node = this.coreDocument.GetDocumentNode().XrefTable().Slice(kvp.Key, 0);
                if (node == null)
                {
                    continue;
                }

                ICompositeList list = node.GetPrevious() as ICompositeList;
                // The object's previous node must be a composite list whose dictionary holds the
                // decoded key with the decoded name value. Repair uses the same test to decide
                // which unreached objects to delete.
                if (list != null
                    && list.GetItems2().GetDictionary().ContainsKey(StringDecoder.Decode(-1297759484))
                    && list.GetItems2().GetDictionary()[StringDecoder.Decode(-1297759484)].GetItems().GetName() == StringDecoder.Decode(-1297908975))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Perform document repair.
        /// </summary>
        /// <param name="options">Repair options. Can be null to use default options.</param>
        public void Repair(RepairOptions options = null)
        {
            // Null means default options, so a caller can pass the options filled by
            // IsRepairNeeded or nothing at all.
            if (options == null)
            {
                options = new RepairOptions();
            }

            // Either generations are restored or the broken trailer is handled, never both.
            if (options.RestoreIndirectObjectGenerations)
            {
                new IndirectObjectGenerationRestorer(this).RestoreIndirectObjectGenerations();
            }
            else
            {
                (this.coreDocument.GetDocumentNode().XrefTable() as IPdfDocumentReader).HandleBrokenTrailer();
            }

            // Order of repair: the structural step above, then damaged operators, then unreachable
            // objects, then font values, then annotation rectangles.
            RemoveDamagedOperators();

            // GetObjectUsage can itself remove cross-reference entries during its walk (see
            // MarkReachable), so it runs once here and its result drives the deletions below.
            var objectUsage = GetObjectUsage();
            foreach (var kvp in objectUsage)
            {
                if (!kvp.Value)
                {
                    IListNode node = this.coreDocument.GetDocumentNode().XrefTable().Slice(kvp.Key, 0);
                    if (node != null)
                    {
                        ICompositeList list = node.GetPrevious() as ICompositeList;
                        if (list != null
                            && list.GetItems2().GetDictionary().ContainsKey(StringDecoder.Decode(-1297759484))
                            && list.GetItems2().GetDictionary()[StringDecoder.Decode(-1297759484)].GetItems().GetName() == StringDecoder.Decode(-1297908975))
                        {
                            // Deletes only unreached objects that pass the same dictionary test
                            // IsRepairNeeded applies, so other unreached objects remain in the
                            // table.
                            this.coreDocument.GetDocumentNode().XrefTable().RemoveEntry(node);
                        }
                    }
                }
            }

            FixFontWidths();
            ResetAnnotationRects();
        }

        /// <summary>
        /// Clamps the rectangle of each annotation on each page, and writes the clamped rectangle
        /// back through the Rect setter.
        /// </summary>
        private void ResetAnnotationRects()
        {
            foreach (Page page in Pages)
            {
                foreach (Annotation annotation in page.Annotations)
                {
                    Rectangle annotationRect = annotation.Rect;
                    annotationRect.ClampCoordinates();
                    annotation.Rect = annotationRect;
                }
            }
        }

        /// <summary>
        /// Sets the value read as currentFontAscent to -300 for fonts that CollectDamagedFonts
        /// reports. Pages without resources or fonts are skipped.
        /// </summary>
        private void FixFontWidths()
        {
            foreach (Page page in Pages)
            {
                if (page.Resources == null)
                {
                    continue;
                }

                if (page.Resources.Fonts != null)
                {
                    foreach (IDocumentNode fontNode in CollectDamagedFonts(page))
                    {
                        string fontName = fontNode.GetParent2().ToString();
                        IDictionaryNode fd = fontNode.GetParent();
                        if (fd.ContainsKey(StringDecoder.Decode(-1297996317)))
                        {
                            int currentFontAscent = fd.GetValue(StringDecoder.Decode(-1297996317)).GetFilter().GetInt();
                            // Repeats the CollectDamagedFonts test before the write: the name must
                            // contain the decoded substring, and the value must be strictly below
                            // -310. For example, -400 becomes -300, while -310 and -305 stay
                            // unchanged.
                            if (fontName.Contains(StringDecoder.Decode(-1297259576)) && currentFontAscent < -310)
                            {
                                fd.SetItem(StringDecoder.Decode(-1297996317), new NumberValue(-300d));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one page has at least one font that CollectDamagedFonts reports;
        /// null pages and pages without fonts are skipped.
        /// </summary>
        private bool HasDamagedFonts()
        {
            foreach (Page page in this.Pages)
            {
                if (page == null) continue;
                if (page.Resources != null && page.Resources.Fonts != null && CollectDamagedFonts(page).Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the dictionary nodes of active font programs whose font name contains the
        /// decoded substring and whose value under the decoded key in the parent dictionary is
        /// below -310. Null fonts, and fonts with no active program or dictionary node, are
        /// skipped. An empty list means nothing on the page matched.
        /// </summary>
        private List<IDocumentNode> CollectDamagedFonts(Page page)
        {
            List<IDocumentNode> list = new List<IDocumentNode>();
            if (page.Resources != null)
            {
                if (page.Resources.Fonts != null)
                {
                    foreach (DraneZo.Text.Font font in page.Resources.Fonts)
                    {
                        if (font == null) continue;
                        if (font.GetActiveProgram() != null && font.GetActiveProgram().GetDictionaryNode() != null)
                        {
                            var fontName = font.GetActiveProgram().GetDictionaryNode().GetParent2().ToString();
                            var fd = font.GetActiveProgram().GetDictionaryNode().GetParent();
                            if (fd.ContainsKey(StringDecoder.Decode(-1297996317)))
                            {
                                int currentFontAscent = fd.GetValue(StringDecoder.Decode(-1297996317)).GetFilter().GetInt();
                                if (fontName.Contains(StringDecoder.Decode(-1297259576)) && currentFontAscent < -310)
                                {
                                    list.Add(font.GetActiveProgram().GetDictionaryNode());
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Finds damaged operators on every page and then removes them. Scanning and removal are
        /// separate passes, so no content is changed while its operators are being enumerated.
        /// </summary>
        private void RemoveDamagedOperators()
        {
            // One dictionary is shared across all pages, so a form used by several pages is
            // scanned once and its damaged operators are listed once, under the form's own key.
            Dictionary<IPageContent2, List<Operator>> damaged = new Dictionary<IPageContent2, List<Operator>>();
            bool found = false;
            foreach (Page page in Pages)
            {
                if (page != null && ScanContentsForDamage(page, damaged))
                {
                    found = true;
                }
            }

            // Nothing to remove when no page or form reported damage.
            if (!found)
            {
                return;
            }

            foreach (IPageContent2 content in damaged.Keys)
            {
                List<Operator> operators = damaged[content];
                // Contents with an empty list were scanned and found nothing, so they are skipped.
                if (operators.Count != 0)
                {
                    try
                    {
                        // Updates are suspended for the batch of removals and resumed in finally,
                        // so they are resumed even if a Remove throws.
                        content.Contents.SuppressUpdate();
                        foreach (Operator op in operators)
                        {
                            content.Contents.Remove(op);
                        }
                    }
                    finally
                    {
                        content.Contents.ResumeUpdate();
                    }
                }
            }
        }

        private bool HasDamagedContents()
        {
            // A fresh dictionary is used per call, so results from an earlier call are never
            // reused; the loop returns at the first page with damage.
            Dictionary<IPageContent2, List<Operator>> damaged = new Dictionary<IPageContent2, List<Operator>>();
            foreach (Page page in Pages)
            {
                if (page != null && ScanContentsForDamage(page, damaged))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans one content for damage and records its damaged operators in scanned, keyed by the
        /// content. Two kinds count: an End with no open Begin, and a Do whose name is neither a
        /// form nor an image in the content's resources. A Do naming a form scans that form
        /// recursively. Damage found there makes this call return true, but the form's operators
        /// stay under the form's key. Example: Begin, End, End gives one damaged operator, the
        /// second End.
        /// </summary>
        private bool ScanContentsForDamage(IPageContent2 content, Dictionary<IPageContent2, List<Operator>> scanned)
        {
            // An already-scanned content answers from its own list only, so damage found only in
            // its nested forms is not reported again.
            if (scanned.ContainsKey(content))
            {
                return scanned[content].Count > 0;
            }

            List<Operator> damaged = new List<Operator>();
            // The entry is stored before scanning, so a form that refers back to itself, directly
            // or through other forms, hits the check above and the recursion ends.
            scanned[content] = damaged;
            // Tracks open Begin operators; a Begin still open at the end of the content is not
            // counted as damage.
            Stack<string> openBlocks = new Stack<string>();
            bool nestedDamage = false;
            foreach (Operator op in content.Contents.GetAllOperators())
            {
                if (op.GetKind() == ContentKind.End)
                {
                    if (openBlocks.Count == 0)
                    {
                        damaged.Add(op);
                    }
                    else
                    {
                        openBlocks.Pop();
                    }
                }
                else if (op.GetKind() == ContentKind.Begin)
                {
                    openBlocks.Push(op.GetKind());
                }
                else if (op is DraneZo.Operators.Do)
                {
                    string name = ((DraneZo.Operators.Do)op).Name;
                    if (content.Resources.Forms.HasForm(name))
                    {
                        // The recursive call looks names up in the form's own resources, since it
                        // reads content.Resources of the form it is given.
                        if (ScanContentsForDamage(content.Resources.Forms[name], scanned))
                        {
                            nestedDamage = true;
                        }
                    }
                    else if (!content.Resources.Images.HasImage(name))
                    {
                        damaged.Add(op);
                    }
                }
            }

            return nestedDamage || damaged.Count > 0;
        }

        /// <summary>
        /// Maps each object number that resolves in the cross-reference table to whether a page
        /// entry reaches it. Every number from 0 to the maximum object number is tried, with the
        /// generation from its entry or 0 when it has none. Numbers that do not resolve get no key.
        /// Each page entry is then walked by MarkReachable. Example: objects 1 to 5 resolve and
        /// pages reach 1, 2 and 4, giving true for 1, 2 and 4 and false for 3 and 5.
        /// </summary>
        private Dictionary<int, bool> GetObjectUsage()
        {
            var entries = new Dictionary<int, ObjectEntry>();
            foreach (ObjectEntry entry in this.coreDocument.GetDocumentNode().XrefTable().GetEntries())
            {
                // A later entry with the same number replaces an earlier one, so one generation is
                // kept per number.
                entries[entry.GetNumber()] = entry;
            }

            var usage = new Dictionary<int, bool>();
            // The bound is inclusive, so the maximum object number itself is tried.
            for (int i = 0; i <= this.coreDocument.GetDocumentNode().XrefTable().GetMaxObjectNumber(); i++)
            {
                int num;
                ObjectEntry entry;
                if (entries.TryGetValue(i, out entry))
                {
                    num = entry.GetGeneration();
                }
                else
                {
                    num = 0;
                }
                IListNode node = this.coreDocument.GetDocumentNode().XrefTable().Slice(i, num);

                if (node != null)
                {
                    usage.Add(i, false);
                }
            }

            foreach (IFileCursor page in this.coreDocument.GetCatalog().GetPageTree().GetPageEntries())
            {
                IDictionaryNode pageEntry = page.GetEntry();
                MarkReachable(pageEntry, ref usage);
            }

            return usage;
        }

        /// <summary>
        /// Walks an object graph and marks each reached object number true in usage. When obj
        /// passes IsVisibleOnScreen, the node from GetDefaultColorSpace is keyed by GetStartIndex.
        /// An unknown number removes that node from the cross-reference table and stops the walk,
        /// and an already-true number also stops it. Otherwise the number is marked and the walk
        /// continues into items from GetRect or pairs from GetParent, depending on the node's
        /// previous object. Objects that fail IsVisibleOnScreen are descended into the same way but
        /// mark nothing themselves.
        /// </summary>
        private void MarkReachable(IPdfObject obj, ref Dictionary<int, bool> usage)
        {
            if (obj.IsVisibleOnScreen())
            {
                IListNode node = obj.GetDefaultColorSpace();
                if (!usage.ContainsKey(node.GetStartIndex()))
                {
                    this.coreDocument.GetDocumentNode().XrefTable().RemoveEntry(node);
                    return;
                }
                else if (usage[node.GetStartIndex()])
                {
                    return;
                }

                // Marked before descending, so a reference cycle back to this number stops at the
                // check above.
                usage[node.GetStartIndex()] = true;

                if (node.GetPrevious().IsArray())
                {
                    foreach (IPdfObject item in obj.GetRect())
                    {
                        MarkReachable(item, ref usage);
                    }
                }
                else if (node.GetPrevious().IsLocked() || node.GetPrevious().IsReadOnly())
                {
                    foreach (KeyValuePair<string, IPdfObject> item in obj.GetParent())
                    {
                        MarkReachable(item.Value, ref usage);
                    }
                }
            }
            else if (obj.IsArray())
            {
                foreach (IPdfObject item in obj.GetRect())
                {
                    MarkReachable(item, ref usage);
                }
            }
            else if (obj.IsLocked() || obj.IsReadOnly())
            {
                foreach (KeyValuePair<string, IPdfObject> item in obj.GetParent())
                {
                    MarkReachable(item.Value, ref usage);
                }
            }
        }

        /// <summary>
        /// Method imports given XML (named with path specified in the first param) and also using XSLT for transformation of the XML. <br/>
        /// If XSLT param is null than just imports the XML without transformation.
        /// </summary>
        /// <param name="xmlFile">Xml file path</param>
        /// <param name="xslFile">XSLT file path</param>
        /// <include file='DocumentDescr.xml' path='docBody/method[@name="BindXml2"]/*' />
        public void BindXml(string xmlFile, string xslFile)
        {            
            // Check if XSLT file is provided
            MemoryStream memStream = new MemoryStream();
            // Both branches leave the result in memStream; with an XSLT file, the transform output
            // is bound instead of the raw XML.
            if (xslFile != null)
            {
                // Make transformation
                XslCompiledTransform xslTrans = new XslCompiledTransform();
                xslTrans.Load(xslFile);
                xslTrans.Transform(xmlFile, new XsltArgumentList(), memStream);
            }
            else
            {
                // Just load XML
                XmlDocumentLoader xmlLoader = new XmlDocumentLoader();
                xmlLoader.Load(xmlFile);
                xmlLoader.Save(memStream);
            }
            // Rewound because transforming or saving leaves the position at the end, and the
            // reader in BindXml(Stream) starts from the current position.
            memStream.Position = 0;
            this.BindXml(memStream);
            memStream.Dispose();
        }

        /// <summary>
        /// Method imports given XML (named with path specified in the first param) and also using XSLT for transformation of the XML. <br/>
        /// If XSLT param is null than just imports the XML without transformation.
        /// </summary>
        /// <param name="xmlStream">The stream of XML file.</param>
        /// <param name="xslStream">The stream of XSLT file path.</param>
        public void BindXml(Stream xmlStream, Stream xslStream)
        {
            // A fresh XmlReaderSettings is passed, so this overload never changes a caller's
            // settings.
            BindXml(xmlStream, xslStream, new XmlReaderSettings());
        }

        /// <summary>
        /// Method imports given XML (named with path specified in the first param) and also using XSLT for transformation of the XML. <br/>
        /// If XSLT param is null than just imports the XML without transformation.
        /// </summary>
        /// <param name="xmlStream">The stream of XML file.</param>
        /// <param name="xslStream">The stream of XSLT file path.</param>
        /// <param name="settings">The XML reader settings.</param>
        public void BindXml(Stream xmlStream, Stream xslStream, XmlReaderSettings settings)
        {
            // Check if XSLT file is provided
            MemoryStream memStream = new MemoryStream();
            if (xslStream != null)
            {
                // Make transformation
                XslCompiledTransform xslTrans = new XslCompiledTransform();
                // DTD processing is prohibited on the settings used for the XSLT reader, which
                // changes the passed settings object itself. The XML input reader is created
                // without these settings.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                xslTrans.Load(XmlReader.Create(xslStream, settings));
                xslTrans.Transform(XmlReader.Create(xmlStream), XmlWriter.Create(memStream));
            }
            else
            {
                // Just load XML
                XmlDocumentLoader xmlLoader = new XmlDocumentLoader();
                xmlLoader.Load(xmlStream);
                xmlLoader.Save(memStream);
            }
            memStream.Position = 0;
            this.BindXml(memStream);
            memStream.Dispose();
        }


        /// <summary>
        /// Method reads Xml from stream and binds it to the pages of this document 
        /// </summary>
        /// <param name="stream">Stream which contains Xml</param>
        /// <include file='DocumentDescr.xml' path='docBody/method[@name="BindXml3"]/*' />
        public void BindXml(Stream stream)
        {
            // Page elements are bound to existing pages first, and new pages are appended once
            // those run out. Example with 2 existing pages and 3 Page elements: the first goes to
            // Pages[1], the second to Pages[2], and the third to a page created by Pages.Add().
            int pageCount = this.Pages.Count;
            int index = 0;

            // get reference to xml stream
            XmlTextReader reader = new XmlTextReader(stream);
            try
            {
                // DTD processing is prohibited before the first Read.
                reader.DtdProcessing = DtdProcessing.Prohibit;

                // When set, the next loop pass inspects the reader's current node instead of
                // calling Read.
                bool cont = false;
                while (cont || reader.Read())
                {
                    cont = false;
                    // Elements with any other name are passed over, and reading continues into
                    // their children.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string name = reader.Name;
                        if (name == StringDecoder.Decode(-1297259555))
                        {
                            // page info elements
                            this.PageInfo.BindPageInfo(reader);
                            // The next pass checks the node BindPageInfo left the reader on,
                            // without advancing past it.
                            cont = true;
                        }
                        else if (name == StringDecoder.Decode(-1297719333))
                        {
                            // if page count is greater than index, use pages from main collection
                            // else add a page
                            Page page = (pageCount > index) ? this.Pages[index + 1] : this.Pages.Add();
                            index++;
                            page.BindXmlContent(reader);
                        }
                    }
                }
            }
            finally
            {
                reader.Close();
            }
        }


        /// <summary>
        /// Get the byte array of Xmp metadata and write to stream
        /// </summary>
        /// <param name="stream">stream to write xmp data</param>
        public void GetXmpMetadata(Stream stream)
        {
            // A document without a metadata object writes nothing.
            ICompositeList meta = this.coreDocument.GetDocumentNode().GetEnumerator2();
            if (meta == null)
                return;
            // The source is rewound and copied in 1024-byte chunks until Read returns 0. The
            // output stream is written from its current position and is not rewound.
            Stream st = meta.GetItems2().GetRawStream();
            st.Seek(0, SeekOrigin.Begin);
            byte[] data = new byte[1024];
            int bytesRead = 0;
            while ((bytesRead = st.Read(data, 0, data.Length)) > 0)
            {
                stream.Write(data, 0, bytesRead);
            }
        }

        /// <summary>
        /// Set the byte array of Xmp metadata
        /// </summary>
        /// <param name="stream">stream with xmp data</param>
        public void SetXmpMetadata(Stream stream)
        {
            // meta is null when the document has no metadata object yet; content is a new content
            // stream node for the data written below.
            ICompositeList meta = this.coreDocument.GetDocumentNode().GetEnumerator2();
            IDictionaryNode content = new ContentStream((INodeInfo)this.coreDocument.GetDocumentNode());

            if (meta == null)
            {
                //create metadata
                meta = new StreamDictionary((INodeInfo)this.coreDocument.GetDocumentNode());

                //create indirect object
                IListNode io = new PdfIndirectReference((INodeInfo)this.coreDocument.GetDocumentNode(), this.coreDocument.GetDocumentNode().XrefTable().GetFreeObjectNumber(), 0, (IPdfObject)meta);

                //set up document dictionary
                this.coreDocument.GetDocumentNode().GetParent().SetItem(StringDecoder.Decode(-1297258532), (IPdfObject)io);
            }
            
            bool errorid = false;
            bool errorpdfa = false;
            try
            {
                XmlDocumentLoader metaData = new XmlDocumentLoader();

                // The input must be seekable: it is rewound before parsing, again before the
                // checks, and once more before it is written.
                stream.Seek(0, SeekOrigin.Begin);
                metaData.Load(stream);

                XmlNamespaceManager nam = new XmlNamespaceManager(metaData.NameTable);
                {
                    nam.AddNamespace(StringDecoder.Decode(-1297746038), StringDecoder.Decode(-1297251983));
                    nam.AddNamespace(StringDecoder.Decode(-1297766266), StringDecoder.Decode(-1297259604));
                    nam.AddNamespace(StringDecoder.Decode(-1297251302), StringDecoder.Decode(-1297250848));
                    stream.Seek(0, SeekOrigin.Begin);

                    // The first producer node and the first creator node must each start with one
                    // of these two prefixes. A document without such a node passes that check.
                    string[] processors = new string[] { StringDecoder.Decode(-1298004546), StringDecoder.Decode(-1297259629) };

                    XmlNodeList producers = metaData.SelectNodes(StringDecoder.Decode(-1297259670), nam);
                    XmlNodeList creators = metaData.SelectNodes(StringDecoder.Decode(-1297259681), nam);

                    // A producer that fails the prefix test sets errorid, and a creator that fails
                    // sets errorpdfa. For example, producer text starting with neither prefix
                    // leads to the first ArgumentException below.
                    if (producers.Count > 0)
                    {
                        bool find = false;

                        string producer = producers[0].InnerText;
                        foreach (var item in processors)
                        {
                            if (producer.StartsWith(item))
                                find = true;                            
                        }
                        if (!find)
                            errorid = true;
                    }

                    if (creators.Count > 0)
                    {
                        bool find = false;

                        string producer = creators[0].InnerText;
                        foreach (var item in processors)
                        {
                            if (producer.StartsWith(item))
                                find = true;
                        }
                        if (!find)
                            errorpdfa = true;
                    }

                }
            }
            catch (XmlException ex)
            {
                // Malformed XML surfaces as an ArgumentException carrying the XmlException as its
                // inner exception.
                throw new System.ArgumentException("XML is invalid.", ex);
            }
            catch
            { }


            // Thrown outside the try, so the catch clauses above do not intercept these.
            if (errorid)
                throw new System.ArgumentException(StringDecoder.Decode(-1297259757));
            if (errorpdfa)
                throw new System.ArgumentException(StringDecoder.Decode(-1297253136));

            stream.Seek(0, SeekOrigin.Begin);


            IStreamTransform transform;
            ICipherTransform crypt;
            // When meta has an entry under the decoded key, both the transform and the cipher are
            // built from it; otherwise a transform for NullMarker.None is used and nothing is
            // encrypted.
            if (((IDictionaryNode)meta).ContainsKey(StringDecoder.Decode(-1297996903)))
            {
                transform = ObjectRegistry.CreateTransform(((IDictionaryNode)meta)[StringDecoder.Decode(-1297996903)]);
                crypt = TransformFactory.CreateCipher(((IDictionaryNode)meta)[StringDecoder.Decode(-1297996903)].GetItems().ToString());
            }
            else
            {
                transform = ObjectRegistry.CreateTransform(NullMarker.None);
                crypt = null;
            }
            Stream memstream = null;


            // With a cipher, the remaining input is copied into memory and encrypted as one
            // buffer, with content as the extra argument. Without one, the input stream is passed
            // through as it is.
            if (crypt != null)
            {
                MemoryStream ms = new MemoryStream();
                byte[] inbuffer = new byte[1024];
                long tely = 0;
                while ((tely = stream.Read(inbuffer, 0, inbuffer.Length)) > 0)
                {
                    ms.Write(inbuffer, 0, (int)tely);
                }

                memstream = new MemoryStream(crypt.Encrypt(ms.ToArray(), 
                    new object[] { content }));
            }
            else
            {
                memstream = stream;
            }


            // The data is written with the chosen transform and xmpChanged is set. The metadata
            // field is then cleared, so nothing holds the value from before this write, and the
            // cross-reference data is rebuilt last.
            meta.GetItems2().PutRawData(transform, content, memstream);
            xmpChanged = true;

            this.metadata = null;

            this.coreDocument.GetDocumentNode().RebuildCrossRef();            
        }
        #endregion

        /// <summary>
        /// Reads and sets the object-unload setting on the cross-reference table's reader; the
        /// getter and setter pass straight through.
        /// </summary>
        public bool EnableObjectUnload
        {
            get
            {
                return (this.coreDocument.GetDocumentNode().XrefTable() as IPdfDocumentReader).IsObjectUnloadEnabled();
            }
            set
            {
                (this.coreDocument.GetDocumentNode().XrefTable() as IPdfDocumentReader).SetObjectUnloadEnabled(value);
            }
        }

        /// <summary>
        /// Returns the loadedFromStream flag as it is.
        /// </summary>
        internal bool GetRepairFlag()
        {
            return loadedFromStream;
        }

        /// <summary>
        /// Checks document to detect potential damage.
        /// </summary>
        /// <param name="doRepair">true if trying to correct some errors.</param>
        /// <returns>true if repairing could not be applyed.</returns>
        public bool Check(bool doRepair)
        {
            // Each call uses a new ParserFaultTolerance, so no state carries over between checks.
            return new ParserFaultTolerance(this).Check(doRepair);
        }

        /// <summary>
        /// Works like Check, but attaches the log stream before the check runs.
        /// </summary>
        internal bool CheckStream(bool doRepair, Stream outputLog)
        {
            ParserFaultTolerance tolerance = new ParserFaultTolerance(this);
            tolerance.SetOutputLog(outputLog);
            return tolerance.Check(doRepair);
        }

        /// <summary>
        /// Removes the object with the given number from the form's calculation order and from its
        /// field list. In the calculation order, the first matching item is removed and kept in
        /// removed. In the field list, a top-level match is removed; otherwise each array item's
        /// kids are searched, the first matching kid is removed, and RemoveFromParent may drop the
        /// parent. Only the calculation-order item is passed to UnregisterObject, so removed is
        /// null when the number was not found there.
        /// </summary>
        internal void RemoveObject(int number)
        {
            IListNode removed = null;
            IObjectList orderList = this.coreDocument.GetDocumentNode().GetForm().GetCalculationOrder();
            IObjectList fieldList = this.coreDocument.GetDocumentNode().GetForm().GetFields();
            bool found = false;

            if (orderList != null)
            {
                int index = 0;
                foreach (IPdfObject item in orderList)
                {
                    // Items are matched by the GetStartIndex of their GetColorSpace node.
                    if (item.GetColorSpace().GetStartIndex() == number)
                    {
                        found = true;
                        break;
                    }
                    index++;
                }

                // The index counted during the scan is used after the loop, so the list is not
                // changed while it is being enumerated.
                if (found)
                {
                    removed = (IListNode)orderList[index];
                    orderList.RemoveAt(index);
                }
            }

            if (fieldList != null)
            {
                int index = 0;
                found = false;
                foreach (IPdfObject item in fieldList)
                {
                    if (item.GetColorSpace().GetStartIndex() == number)
                    {
                        // Breaks right after RemoveAt, so the enumeration does not continue over
                        // the changed list.
                        fieldList.RemoveAt(index);
                        break;
                    }

                    if (item.IsArray())
                    {
                        IObjectList kids = item.GetRect();
                        int kidIndex = 0;
                        foreach (IPdfObject kid in kids)
                        {
                            if (kid.GetColorSpace().GetStartIndex() == number)
                            {
                                kids.RemoveAt(kidIndex);
                                found = true;
                                break;
                            }
                            kidIndex++;
                        }

                        // Example: the field at index 2 has one kid, which matches. The kid is
                        // removed, the kids list is empty, and RemoveFromParent removes index 2
                        // from the field list.
                        if (found)
                        {
                            RemoveFromParent(fieldList, kids, index);
                            break;
                        }
                    }
                    index++;
                }
            }

            UnregisterObject(removed);
        }

        /// <summary>
        /// Removes the parent at index when its kids list is empty, or when one kid is left and
        /// that kid IsExpanded; otherwise the parent stays.
        /// </summary>
        private void RemoveFromParent(IObjectList parent, IObjectList kids, int index)
        {
            if (kids.GetCount() == 0 || (kids.GetCount() == 1 && kids[0].IsExpanded()))
            {
                parent.RemoveAt(index);
            }
        }
    }
}
