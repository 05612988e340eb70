using DraneZo.Devices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo.Facades;
using DraneZo.Multithreading;

namespace DraneZo
{
    /// <summary>
    /// Class represents PDF document.
    /// </summary>
    public sealed partial class Document : IDisposable, IMemoryReleaser, ISettingsHolder
    {
        /// <summary>
        /// Invokes postprocessing of document's paragraphs 
        /// to make such tasks as applying Table.Border and Table.DefaultCellBorder
        /// </summary>
        public void ProcessParagraphs()
        {
            // Set before the early return, so it also applies when there is nothing to lay out.
            Pages.isPerformOptimization = true;

            // if paragraphs are not provided, we don't have to do that job
            if (!HasContentToConvert())
                return;

            // Paired with AfterSaving in the finally block, so both run even when a page check
            // below throws.
            BeforeSaving();
            try
            {
                List<Page> pagesWithContent = new List<Page>();
                List<Page> pagesWithToc = new List<Page>();
                for (int p = 1; p <= this.Pages.Count; p++)
                {
                    Page page = this.Pages[p];
                    // Throws when the vertical or horizontal margins together exceed the page
                    // size. Example: height 100 with top 60 and bottom 60 fails.
                    if (page.PageInfo.Height < (page.PageInfo.Margin.Top + page.PageInfo.Margin.Bottom)
                        || page.PageInfo.Width < (page.PageInfo.Margin.Left + page.PageInfo.Margin.Right))
                    {
                        throw new Exception($"Page {p}. Presence of Width and Height values is mandatory for all pages. Please ensure the Height and Width are present and valid for page.");
                    }

                    // Shared page info replaces a page's own info only when that info is empty and
                    // the page has paragraphs or a ToC.
                    if ((page.Paragraphs.Count > 0 || page.TocInfo != null) && this.sharedPageInfo != null && page.PageInfo.IsEmpty())
                    {
                        page.PageInfo = this.sharedPageInfo;
                    }

                    page.BeforeSaving();
                    // ToC pages are collected and laid out later in BuildTocPages, after every
                    // other page has been processed.
                    if (page.TocInfo != null)
                    {
                        pagesWithToc.Add(page);
                    }
                    else if (page.Paragraphs.Count > 0 || page.Header != null || page.Footer != null || page.BackgroundImage != null)
                    {
                        pagesWithContent.Add(page);
                        page.ProcessParagraphs(this.Pages);
                    }
                }

                // A second pass is needed because ProcessParagraphs on one page may add pages to
                // the collection during the first pass.
                for (int i = 0; i < pagesWithContent.Count; i++)
                {
                    Page page = pagesWithContent[i];
                    if (BaseParagraph.IsImplicitProcessingAllowed() && page.Paragraphs.IsImplicitParagraph())
                    {
                        page.Paragraphs.ProcessImplicitParagraph();
                    }
                    page.AfterSaving(); // remove paragraphs from processed page 
                    // The paragraphs are replaced by an empty collection, so a later save finds no
                    // content on these pages and does not lay them out again.
                    page.Paragraphs = new Paragraphs();
                }

                // Reads the page count again, because laying out content may have added overflow
                // pages.
                for (int p = 1; p <= this.Pages.Count; p++)
                {
                    Page page = this.Pages[p];
                    if (page.TocInfo == null)
                    {
                        // Only the last page's footer receives the accumulated elements, and its
                        // height is raised to fit them if needed.
                        if (p == this.pageCollection.Count && page.Footer != null)
                        {
                            // concat add elements
                            foreach (BaseParagraph paragraph in page.Footer.GetAllElements())
                            {
                                page.Footer.GetCurrentParaHost().GetParagraphs().Add(paragraph);
                            }

                            // raise padding if it needed
                            if (page.Footer.GetFooterDocHeight() > page.Footer.GetFooterHeight())
                                page.Footer.SetFooterHeight(page.Footer.GetFooterDocHeight());
                        }
                        page.AfterProcessParagraphsInPage();
                    }
                }

                BuildTocPages(pagesWithToc);

                // Runs after the ToC pages are built, so the page numbers used as keys refer to
                // the final page order.
                ApplyLinkActions();


                // Indexed rather than enumerated; the list is shared registry state and is cleared
                // in the finally block below.
                for (int i = 0; i < DocumentRegistry.CallbackAfterProcessParagraphs.Count; i++)
                {
                    DocumentRegistry.CallbackAfterProcessParagraphs[i].Execute();
                }
            }
            finally
            {
                AfterSaving();
                // These shared registries are cleared even on failure, so a later call never sees
                // entries left over from this run.
                Heading.GetSharedTocInfo().GetSpecialHeadingsByUid().Clear();
                DocumentRegistry.UnresolvedAnnotations.Clear();
                DocumentRegistry.CallbackAfterProcessParagraphs.Clear();
            }
        }

        private void BuildTocPages(List<Page> pagesWithTOC)
        {
            Page firstPageWithToc = null;
            int countMatchedPagesWithToc = 0;
            Paragraphs paragraphsTemplate = null;
            foreach (Page page in pagesWithTOC)
            {
                // Outlines are cleared once, before any ToC page is processed, if any ToC page
                // copies to outlines. Every such page then appends to the same cleared collection.
                if (page.TocInfo.CopyToOutlines)
                {
                    Outlines.Clear();
                    break;
                }
            }

            // ToC pages run only after all content pages have been laid out and cleared by the
            // caller.
            foreach (Page page in pagesWithTOC)
            {
                firstPageWithToc = page;

                // Checked once per ToC page so a long run of ToC pages can be cancelled between
                // pages.
                InterruptMonitor.ThrowIfNeeded();
                firstPageWithToc.ProcessParagraphs(this.Pages);

                if (firstPageWithToc.TocInfo.Title != null)
                {
                    firstPageWithToc.TocInfo.Title.HorizontalAlignment = HorizontalAlignment.Center;
                    // The title is inserted after the first layout and before the template is
                    // cloned, so the template and the outline built from it both include it.
                    firstPageWithToc.Paragraphs.Insert(0, firstPageWithToc.TocInfo.Title);
                }

                countMatchedPagesWithToc = this.Pages.Count;
                paragraphsTemplate = firstPageWithToc.Paragraphs.Clone() as Paragraphs;

                firstPageWithToc.AfterSaving();
                // Counts the pages that AfterSaving added beyond the count taken just before it.
                // Example: 5 pages before and 7 after gives 2, so a ToC starting at page 2 spans
                // pages 2..4 and SetLength receives 3.
                int newPagesAdded = this.Pages.Count - countMatchedPagesWithToc;
                // The copy-and-trim step is skipped when nothing was added or when the document
                // held a single page at that point.
                if (newPagesAdded > 0 && countMatchedPagesWithToc != 1)
                {
                    int firstTocPageNumber = firstPageWithToc.Number;
                    TocInfo tocInfo = firstPageWithToc.TocInfo;
                    int lastTocPageNumber = firstTocPageNumber + (this.Pages.Count - countMatchedPagesWithToc);
                    // Taken from the last ToC page before the originals are deleted below, so the
                    // copy keeps that page's geometry.
                    PageInfo savedPageInfo = pageCollection[lastTocPageNumber].PageInfo;

                    tocInfo.SetLength(lastTocPageNumber - firstTocPageNumber + 1);
                    // copy ToC pages:
                    Page tocPageCopy = this.Pages.Insert(firstTocPageNumber);
                    tocPageCopy.PageInfo = savedPageInfo;
                    tocPageCopy.BeforeSaving();
                    tocPageCopy.TocInfo = tocInfo;
                    tocPageCopy.TocInfo.SetFirstPageNumber(firstTocPageNumber);
                    tocPageCopy.Paragraphs = paragraphsTemplate;
                    // adjust references to this page
                    for (int i = 1; i < tocPageCopy.Paragraphs.Count; i++)
                    {
                        if (tocPageCopy.Paragraphs[i] is Heading)
                        {
                            Heading h = tocPageCopy.Paragraphs[i] as Heading;
                            // Headings pointing at a page with the copy's identifier are relinked
                            // to the copy itself, so their links survive the deletion of the
                            // original pages.
                            if (h.DestinationPage.GetIdentifier() == tocPageCopy.GetIdentifier())
                            {
                                h.DestinationPage = tocPageCopy;// Link destination page to the copy of the page with TOC
                            }
                        }
                    }

                    for (int i = lastTocPageNumber + 1; i >= firstTocPageNumber + 1; i--)
                    {
                        this.pageCollection.Delete(i);
                    }
                    // Lays out the copy again now that its TocInfo knows the real length and first
                    // page number.
                    tocPageCopy.AfterSaving();
                }

                if (firstPageWithToc.TocInfo.CopyToOutlines)
                {
                    BuildOutlineFromHeadings(paragraphsTemplate);
                }
                // The original ToC page object is laid out a second time after the outline is
                // built.
                firstPageWithToc.ProcessParagraphs(this.Pages);
                firstPageWithToc.AfterProcessParagraphsInPage();
            }
        }
        
        private void ApplyLinkActions()
        {
            // Keys are 1-based page numbers. Pages with no entry or a null entry are skipped.
            if (DocumentRegistry.UnresolvedAnnotations.Count <= 0)
            {
                return;
            }

            for (int index = 1; index <= Pages.Count; index++)
            {
                InterruptMonitor.ThrowIfNeeded();
                
                if (DocumentRegistry.UnresolvedAnnotations.ContainsKey(index))
                {
                    if (DocumentRegistry.UnresolvedAnnotations[index] != null)
                    {
                        foreach (DraneZo.Annotations.LinkAnnotation unresolvedAnnotation in DocumentRegistry.UnresolvedAnnotations[index])
                        {
                            // Each unresolved link is pointed at the left edge and top (page
                            // height) of the page whose number keyed it.
                            unresolvedAnnotation.Action = new DraneZo.Annotations.GoToAction(DraneZo.Annotations.XYZExplicitDestination.CreateDestination(Pages[index], 0, Pages[index].Rect.Height, 0, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies headings from paragraphs to document outlines.
        /// </summary>
        /// <param name="paragraphs">Document paragraphs. Only paragraphs of Heading type are copied.</param>
        private void BuildOutlineFromHeadings(Paragraphs paragraphs)
        {
            Heading h;
            // Each entry pairs a heading level with the outline item made for it. The stack holds
            // the current chain of open parents, lowest level at the bottom.
            System.Collections.Generic.Stack<KeyValuePair<int, OutlineItemCollection>> stack = new Stack<KeyValuePair<int, OutlineItemCollection>>();
            foreach (BaseParagraph p in paragraphs)
            {
                h = p as Heading;

                // Headings with no ToC page or not listed in the ToC are left out of the outline.
                if (h == null || h.TocPage == null || !h.IsInList)
                    continue;
                
                OutlineItemCollection lastItem = null;
                // remove previous items from stack if this is another level
                while (stack.Count > 0)
                {
                    KeyValuePair<int, OutlineItemCollection> item = stack.Peek();
                    if (item.Key < h.Level)
                    {
                        lastItem = item.Value;
                        break;
                    }
                    stack.Pop();
                }

                OutlineItemCollection oic = new OutlineItemCollection(this.Outlines)
                {
                    Title = h.Text,
                    Action = new DraneZo.Annotations.GoToAction(h.DestinationPage)
                };

                if (lastItem != null)
                {
                    lastItem.Add(oic);
                }
                else
                {
                    // With no shallower heading left, the item becomes a top-level outline entry.
                    this.Outlines.Add(oic);
                }

                stack.Push(new KeyValuePair<int, OutlineItemCollection>(h.Level, oic));
            }
        }


        /// <summary>
        /// Saves the document to a stream.
        /// </summary>
        /// <param name="output">Stream to save to.</param>
        /// <remarks>
        /// No more actions should be performed with <see cref="Document"/> after this method is called.
        /// </remarks>
        public void Save(Stream output)
        {
            // With PDF/A compliance on and a readable output, the document is reloaded from what
            // it just wrote, so its state matches the saved bytes.
            SaveToStream(output, null);

            if (this.IsPdfaCompliant)
            {
                if (output.CanRead)
                {
                    RemoveUnsupportedFeatures(false);
                    // Rewinds before reopening; a stream that cannot seek is read from its current
                    // position.
                    if (output.CanSeek)
                        output.Seek(0, SeekOrigin.Begin);
                    OpenStream(output, this.savedOwnerPassword, this.CustomSecurityHandler);
                }
            }
        }
        private System.Threading.CancellationTokenRegistration saveInterruptRegistration;

        private void SaveToStream(Stream output, SaveOptions options)
        {
            try
            {
                Stream stream = PrepareSaveStream(output, options);
                this.coreDocument.Write(stream, options);
                FinishSave(stream);
            }
            finally
            {
                this.saveInterruptRegistration.Dispose();
                this.saveInterruptRegistration = default(System.Threading.CancellationTokenRegistration);
            }
        }

        private Stream PrepareSaveStream(Stream output, SaveOptions options)
        {
            // Registers the interrupt check on the thread's cancellation token, so cancelling can
            // stop the save.
            if (InterruptMonitor.ThreadLocalInstance != null)
            {
                this.saveInterruptRegistration = InterruptMonitor.ThreadLocalInstance.CancellationToken.Register(InterruptMonitor.ThrowIfNeeded);
            }

            if (this.taggedContent != null)
            {
                this.taggedContent.PreSave();
            }

            // A length recovered from the previous writer is handed on to the new writer; it stays
            // 0 when the last section is not a writer.
            long lengthRestored = 0;
            if (this.coreDocument.GetPdfDocument().GetXref().GetLastSection() is PdfWriter)
                lengthRestored = (this.coreDocument.GetPdfDocument().GetXref().GetLastSection() as PdfWriter).GetRestoredLength();

            ThrowIfDisposed();
            ValidateSignatureState();

            PdfWriter pdfEditorOut = new PdfWriter(output, lengthRestored);

            // Destinations are renamed only after pages were removed.
            if (this.Pages.IsPagesRemoved())
            {
                RenameDuplicateDestinations();
            }

            // Layout runs before optional content, the PDF/A check and the metadata steps, so they
            // all see the laid-out pages.
            ProcessParagraphs();
            ApplyOptionalContent();
            DocumentCleanup.AddEOFMarkerComment();
            // An empty document is never linearized.
            if (this.Pages.Count == 0)
                this.IsLinearized = false;

            // The validation report goes to an in-memory buffer that is thrown away; only the pass
            // or fail result is used.
            MemoryStream ms = new MemoryStream();
            try
            {
                XmlTextWriter writer = new XmlTextWriter(ms, null);
                if (this.IsPdfaCompliant)
                {
                    // The document is locked only for the duration of the validation.
                    this.isLocked = true;
                    PdfFormat? pdfFormat = GetPdfaFormat();
                    if (!this.isLowMemoryMode)
                        if (!pdfFormat.HasValue || !WriteXml(writer, pdfFormat.Value, true, ConvertErrorAction.None))
                            RemovePdfaCompliance();
                    this.isLocked = false;
                }
                if (this.IsPdfUaCompliant && HasContentToConvert() && !this.isLowMemoryMode)
                {
                    // The PDF/UA conversion log is written to Stream.Null and discarded.
                    this.Convert(Stream.Null, PdfFormat.PDF_UA_1, ConvertErrorAction.None);
                }
            }
            finally
            {
				if (ms != null)
				    ms.Dispose();
            }

            if (this.taggedContent != null)
            {
                this.taggedContent.Save();
            }

            foreach (Metadata item in this.metadataItems)
            {
                item.BeforeSave();
            }

            RunOutlineActions();

            RunSaveActions();
            
            {
                object[] args = new object[2];
                args[0] = this.Pages;
                args[1] = options;
                ResourceLoader2.GetInstance().Invoke(ResourceLoader2.OpenResourceStream(), "`PTI,a2Z*q", args);
            }

            // For version 2.0 output, document info entries are moved into XMP metadata when
            // syncing is on. Every info entry except CreationDate and ModDate is then removed.
            if (this.coreDocument.GetVersion() == 2d)
            {
                var docInfoKeys = new List<string>(this.documentInfo.Keys);
                if (docInfoKeys.Count > 0 && this.Metadata == null)
                    this.metadata = new Metadata();

                // The loop bound is read once at the start, from the key count before any removal,
                // and docInfoKeys is a snapshot, so removing entries inside the loop does not
                // shift the indices.
                for(int index = this.documentInfo.Keys.Count-1; index>=0; index--) 
                {
                    var xmpName = string.Concat(StringDecoder.Decode(-1297258526), docInfoKeys[index]);
                    var xmpValue = this.documentInfo[docInfoKeys[index]];
                    if (this.syncMetadata)
                    {
                        if (!this.Metadata.ContainsKey(xmpName))
                            this.Metadata.Add(xmpName, (XmpValue)xmpValue);
                        else
                            this.Metadata[xmpName] = new XmpValue(xmpValue);
                    }
                    if(docInfoKeys[index] != "CreationDate" && docInfoKeys[index] != "ModDate")
                        this.documentInfo.Remove(docInfoKeys[index]);
                }
                this.documentInfo.BeforeSave(2d);
                IDictionaryNode di = this.coreDocument.GetCatalog().GetParent();
                if(di.Contains("Prev"))
                {
                    IDictionaryNode diPrev = di["Prev"].GetParent();
                    if (diPrev.Contains("Prev"))
                        diPrev.Remove("Prev");
                }

                if (this.syncMetadata)
                {
                    ApplyMetadata(this.coreDocument as PdfDocumentAccess, this.metadata);
                }

                // A PDF/A document with an empty Info dictionary loses the trailer's Info entry
                // altogether.
                if (IsPdfaCompliant && Info.Count == 0)
                {
                    this.coreDocument.GetTrailer().Remove("Info");
                }
            }

            // The returned writer wraps the caller's output; SaveToStream writes the document
            // through it.
            return pdfEditorOut;
        }

        private void RunSaveActions()
        {
            // The document-level actions are applied to the catalog in this fixed order, and
            // missing ones are skipped.
            if (this.Actions.AfterPrinting != null)
                this.Actions.AfterPrinting.Accept(this.coreDocument.GetCatalog());
            if (this.Actions.AfterSaving != null)
                this.Actions.AfterSaving.Accept(this.coreDocument.GetCatalog());
            if (this.Actions.BeforeClosing != null)
                this.Actions.BeforeClosing.Accept(this.coreDocument.GetCatalog());
            if (this.Actions.BeforePrinting != null)
                this.Actions.BeforePrinting.Accept(this.coreDocument.GetCatalog());
            if (this.Actions.BeforeSaving != null)
                this.Actions.BeforeSaving.Accept(this.coreDocument.GetCatalog());
        }

        private void RunOutlineActions()
        {
            foreach (OutlineItemCollection oic in this.Outlines)
            {
                // Outline items without an action are skipped.
                if (oic.Action == null)
                    continue;
                oic.Action.Accept(this.coreDocument.GetCatalog());
            }
        }

        private void FinishSave(Stream output)
        {
            // The output is left at position 0 when it can seek.
            if(output.CanSeek)
                output.Seek(0, SeekOrigin.Begin);
            
            ExportTracker.GetInstance().RecordSave(1L);
            
            // The document's page info is reset to null when shared page info exists and the
            // document's own info is empty.
            if (this.sharedPageInfo != null && this.PageInfo.IsEmpty())
                this.PageInfo = null;
        }

        internal void RenameDuplicateDestinations()
        {
            AttributeMap<string, IListNode> resolvedAnnotations = new AttributeMap<string, IListNode>();
            foreach (Page page in Pages)
            {
                foreach (DraneZo.Annotations.Annotation annotation in page.Annotations)
                {
                    IListNode wa = annotation.GetWidgetAnnotation();

                    // Climbs the parent chain. It stops at a missing parent, at a parent without
                    // the name entry, or at a parent that is the node itself, which prevents an
                    // endless loop.
                    while (wa.GetParent().Contains(StringDecoder.Decode(-1297997333)))
                    {
                        IListNode parent = wa.GetParent()[StringDecoder.Decode(-1297997333)].GetDefaultColorSpace();
                        if (parent == null || parent.GetParent() == null || !parent.GetParent().Contains(StringDecoder.Decode(-1297639667)) || parent.GetStartIndex() == wa.GetStartIndex())
                            break;
                        wa = parent;
                    }

                    if (wa.GetParent().Contains(StringDecoder.Decode(-1297996671)) && wa.GetParent()[StringDecoder.Decode(-1297996671)].GetItems() != null && wa.GetParent()[StringDecoder.Decode(-1297996671)].GetItems().RawValue() == StringDecoder.Decode(-1297279849) ||
                        wa.GetParent().Contains(StringDecoder.Decode(-1297997094)))
                    {
                        if (wa.GetParent().Contains(StringDecoder.Decode(-1297639667)))
                        {
                            string altName = wa.GetParent()[StringDecoder.Decode(-1297639667)].ToName().GetValue();
                            string name = altName;
                            int indexer = 0;
                            // Names ending in a space, or already taken by a different node, get "
                            // 1", " 2" and so on appended until unique. Example: a second node
                            // named "A" becomes "A 1".
                            while (name.EndsWith(" ") || resolvedAnnotations.ContainsKey(name) && resolvedAnnotations[name].GetStartIndex() != wa.GetStartIndex())
                            {
                                indexer++;
                                name = altName + " " + indexer.ToString();
                            }

                            // The stored name is rewritten only when a suffix was added.
                            if (indexer > 0)
                            {
                                wa.GetParent().SetItem(StringDecoder.Decode(-1297639667), new PdfString((INodeInfo)wa, name));
                            }

                            // The chosen name is recorded after any rename, so later nodes are
                            // compared against final names.
                            resolvedAnnotations[name] = wa;
                        }
                    }
                }
            }
        }

        internal void ResetAnnotationFlag(IListNode atn)
        {
           IListNode currentNode = atn;
           currentNode.GetKind().SetFlag(false);
        }

        /// <summary>
        /// Saving a PDF Document
        /// </summary>
        /// <param name="outputFileName">The path to the file where the PDF Document will be saved.</param>
        /// <remarks>
        /// No more actions should be performed with <see cref="Document"/> after this method is called.
        /// </remarks>
        public void Save(string outputFileName)
        {
            //The method uses file extension to determine the target document format
            
            string ext = Path.GetExtension(outputFileName).ToLower();

            if (ext == ".doc")
            {
                Save(outputFileName, SaveFormat.Doc);
            }
            else if (ext == ".docx")
            {
                Save(outputFileName, SaveFormat.DocX);
            }
            else if (ext == ".html")
            {
                Save(outputFileName, SaveFormat.Html);
            }
            else if (ext == ".xml")
            {
                Save(outputFileName, SaveFormat.Xml);
            }
            else if (ext == ".xls")
            {
                Save(outputFileName, SaveFormat.Excel);
            }
            else if (ext == ".epub")
            {
                Save(outputFileName, SaveFormat.Epub);
            }
            else if (ext == ".pptx")
            {
                Save(outputFileName, SaveFormat.Pptx);
            }
            else 
            {
                SaveToFile(outputFileName);
            }
            
        }
        private void SaveToFile(string outputFileName)
        {
            ThrowIfDisposed();
            ValidateSignatureState();

            // FileMode.Create overwrites an existing file. The full path is recorded before the
            // stream closes, and the reload below uses it.
            using (FileStream fs = new FileStream(outputFileName, FileMode.Create))
            {
                SaveToStream(fs, null);
                fileName = Path.GetFullPath(outputFileName);
            }

            // When this returns true, the document is reopened from the file just written.
            if(UpdateFilenameInPDFA())
            {
                RemoveUnsupportedFeatures(false);
                OpenFile(this.fileName, this.savedOwnerPassword, this.CustomSecurityHandler);
            }
        }

        /// <summary>
        /// Writes annotations to file in XFDF format.
        /// </summary>
        /// <param name="fileName">Path to file to write to.</param>
        public void ExportAnnotationsToXfdf(string fileName)
        {
            ThrowIfDisposed();
            // File.Create overwrites any existing file at that path.
            using (Stream outputStream = File.Create(fileName))
                XfdfExporter.WriteAnnotations(outputStream, this);
        }

        /// <summary>
        /// Writes annotations to stream in XFDF format.
        /// </summary>
        /// <param name="stream">Stream to write to.</param>
        public void ExportAnnotationsToXfdf(Stream stream)
        {
            ThrowIfDisposed();
            // The stream is not disposed here; the caller keeps ownership.
            XfdfExporter.WriteAnnotations(stream, this);
        }

        /// <summary>
        /// Processes the document with the specified device.
        /// </summary>
        /// <param name="device">Reference to the device object. Objects of the <see cref="FormFlatteringDevice"/>, <see cref="XpsDevice"/>, 
        /// <see cref="ImageDevice"/> classes are commonly used.</param>
        /// <param name="output">Stream to write result to.</param>
        public void SendTo(DocumentDevice device, Stream output)
        {
            ThrowIfDisposed();
            device.Process(this, output);
        }

        /// <summary>
        /// Processes the document with the specified device. Only a page range is processed.
        /// </summary>
        /// <param name="device">Reference to the device object. Objects of the <see cref="FormFlatteringDevice"/>, <see cref="XpsDevice"/>, 
        /// <see cref="ImageDevice"/> classes are commonly used.</param>
        /// <param name="fromPage">Defines the beginning of the page range.</param>
        /// <param name="toPage">Defines the end of the page range.</param>
        /// <param name="output">Stream to write result to.</param>
        public void SendTo(DocumentDevice device, int fromPage, int toPage, Stream output)
        {
            ThrowIfDisposed();
            device.Process(this, fromPage, toPage, output);
        }

        /// <summary>
        /// Processes the document with the specified device.
        /// </summary>
        /// <param name="device">Reference to the device object. Objects of the <see cref="FormFlatteringDevice"/>, <see cref="XpsDevice"/>, 
        /// <see cref="ImageDevice"/> classes are commonly used.</param>
        /// <param name="outputFileName">Name of file to save result to.</param>
        public void SendTo(DocumentDevice device, string outputFileName)
        {
            ThrowIfDisposed();
            device.Process(this, outputFileName);
        }

        /// <summary>
        /// Processes the document with the specified device. Only a page range is processed.
        /// </summary>
        /// <param name="device">Reference to the device object. Objects of the <see cref="FormFlatteringDevice"/>, <see cref="XpsDevice"/>, 
        /// <see cref="ImageDevice"/> classes are commonly used.</param>
        /// <param name="fromPage">Defines the beginning of the page range.</param>
        /// <param name="toPage">Defines the end of the page range.</param>
        /// <param name="outputFileName">Name of file to save result to.</param>
        public void SendTo(DocumentDevice device, int fromPage, int toPage, string outputFileName)
        {
            ThrowIfDisposed();
            device.Process(this, fromPage, toPage, outputFileName);
        }

        /// <summary>
        /// Removes XMP metadata from the document.
        /// </summary>
        public void RemoveMetadata()
        {
            ThrowIfDisposed();
            if (this.coreDocument.GetCatalog().GetParent().Contains(StringDecoder.Decode(-1297258532)))
            {
                // The reference is read before the key is removed, so the matching xref entry can
                // still be found and dropped.
                IListNode objRef = this.coreDocument.GetCatalog().GetParent().Get(StringDecoder.Decode(-1297258532)).GetDefaultColorSpace();
                this.coreDocument.GetCatalog().XrefTable().RemoveEntry(objRef);
                this.coreDocument.GetCatalog().GetParent().Remove(StringDecoder.Decode(-1297258532));
            }
        }

        /// <summary>
        /// Loads annotations from file written in XFDF format.
        /// </summary>
        /// <param name="fileName">Path to file to read from.</param>
        public void ImportAnnotationsFromXfdf(string fileName)
        {
            ThrowIfDisposed();
            using (Stream xfdfStream = File.OpenRead(fileName))
                DraneZo.Annotations.XfdfReader.ReadAnnotations(xfdfStream, this);
            // Annotations are updated after reading in both overloads, so imported items take
            // effect.
            UpdateAnnotations();
        }

        /// <summary>
        /// Loads annotations from stream written in XFDF format.
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        public void ImportAnnotationsFromXfdf(Stream stream)
        {
            ThrowIfDisposed();
            DraneZo.Annotations.XfdfReader.ReadAnnotations(stream, this);
            UpdateAnnotations();
        }

        /// <summary>
        /// Validates document for compliance with PDF/A standars. Information about errors is saved to log.
        /// </summary>
        /// <param name="outputLogFileName">Path to file to save log.</param>
        /// <param name="format">Target format.</param>
        /// <returns>Returns <c>true</c> if validation passed.</returns>
        public bool Validate(string outputLogFileName, PdfFormat format)
        {
            ThrowIfDisposed();

            // The XmlTextWriter creates or overwrites the log file at that path.
            XmlTextWriter report = new XmlTextWriter(outputLogFileName, null);

            // Passing true here and false in Convert selects checking only versus converting.
            return WriteXml(report, format, true, ConvertErrorAction.None);
        }
        private void AddPdfaMarker(bool isValid, PdfFormat pdfFormat)
        {
            // The conformance entry is added only for a passed result and only for the listed
            // PDF/A formats.
            if (isValid && (pdfFormat == PdfFormat.PDF_A_1A || pdfFormat == PdfFormat.PDF_A_1B
                || pdfFormat == PdfFormat.PDF_A_2A || pdfFormat == PdfFormat.PDF_A_2B
                || pdfFormat == PdfFormat.PDF_A_3B))
                this.Metadata.Add("pdfaid:conformance", new XmpValue(0));
        }

        /// <summary>
        /// Converts PDF to another format. Information about errors is saved to file.
        /// </summary>
        /// <param name="outputLogFileName">Path to file to save log about errors.</param>
        /// <param name="format">Target format.</param>
        /// <param name="action">An action to perform if error will occur.</param>
        /// <returns>Returns <c>true</c> if operation was successful.</returns>
        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action, ConvertTransparencyAction transparencyAction)
        {
            ThrowIfDisposed();

            XmlTextWriter report = new XmlTextWriter(outputLogFileName, null);
            bool isValid = WriteXml(report, format, false, action, transparencyAction);
            if (isValid)
            {
                AddPdfaMarker(isValid, format);
            }

            return isValid;
        }

        /// <summary>
        /// Converts PDF to another format. Information about errors is saved to stream.
        /// </summary>
        /// <param name="outputLogStream">Stream to save log about errors.</param>
        /// <param name="format">Target format.</param>
        /// <param name="action">An action to perform if error will occur.</param>
        /// <returns>Returns <c>true</c> if operation was successful.</returns>
        public bool Convert(Stream outputLogStream, PdfFormat format, ConvertErrorAction action, ConvertTransparencyAction transparencyAction)
        {
            ThrowIfDisposed();
            XmlTextWriter report = new XmlTextWriter(outputLogStream, null);
            bool isValid = WriteXml(report, format, false, action, transparencyAction);
            // Unlike the file overload, this one calls AddPdfaMarker without checking isValid
            // first; the marker method checks it itself.
            AddPdfaMarker(isValid, format);

            return isValid;
        }

        /// <summary>
        /// Converts PDF to another format. Information about errors is saved to file.
        /// </summary>
        /// <param name="outputLogFileName">Path to file to save log about errors.</param>
        /// <param name="format">Target format.</param>
        /// <param name="action">An action to perform if error will occur.</param>
        /// <returns>Returns <c>true</c> if operation was successful.</returns>
        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action) => 
            this.Convert(outputLogFileName, format, action, ConvertTransparencyAction.Mask);

        /// <summary>
        ///  Convert document with the specified options.
        /// </summary>
        /// <param name="options"><see cref="DraneZo.PdfFormatConversionOptions"/></param>
        /// <returns>Returns <c>true</c> if operation was successful.</returns>
        public bool Convert(PdfFormatConversionOptions options) =>
            this.WriteXmlWithOptions(options, false);

		/// <summary>
		/// Converts PDF page to MemoryStream
		/// </summary>
		/// <param name="page">PDF page</param>
		public MemoryStream ConvertPageToPNGMemoryStream(Page page)
        {
            PdfConverter converter = new PdfConverter(this);
            // The caller receives the returned stream.
            return converter.ConvertPageToPngStream(page);
        }
		
        /// <summary>
        /// Validates document for compliance with PDF/A standars. Information about errors is saved to log.
        /// </summary>
        /// <param name="outputLogStream">Stream to save log.</param>
        /// <param name="format">Target format.</param>
        /// <returns>Returns <c>true</c> if validation passed.</returns>
        public bool Validate(Stream outputLogStream, PdfFormat format)
        {
            ThrowIfDisposed();

            XmlTextWriter report = new XmlTextWriter(outputLogStream, null);

            return WriteXml(report, format, true, ConvertErrorAction.None);
        }

        /// <summary>
        /// Validates the document for compliance with the specified options.
        /// </summary>
        /// <param name="options"><see cref="DraneZo.PdfFormatConversionOptions"/></param>
        /// <returns>Returns <c>true</c> if validation passed.</returns>
        public bool Validate(PdfFormatConversionOptions options)
        {
            ThrowIfDisposed();
            return WriteXmlWithOptions(options, true);
        }

        /// <summary>
        /// Converts PDF file to another format. Information about this converion is saved to file.
        /// </summary>
        /// <param name="callback">callback action</param>
        /// <param name="flattenImages">flatten images from annotations to page</param>
        /// <returns>returns <c>true</c> if operation was successful</returns>
        public bool Convert(CallBackGetHocrWithPage callback, bool flattenImages = false)
        {
            ThrowIfDisposed();
            HocrConverter exportToHtmlAction = new HocrConverter(callback);
            return exportToHtmlAction.Process(this, flattenImages);
        }

        /// <summary>
        /// Converts PDF file to another format. Information about this converion is saved to file.
        /// </summary>
        /// <param name="callback">callback action</param>
        /// <param name="flattenImages">flatten images from annotations to page</param>
        /// <returns>returns <c>true</c> if operation was successful</returns>
        public bool Convert(CallBackGetHocr callback, bool flattenImages = false)
        {
            ThrowIfDisposed();
            HocrConverter exportToHtmlAction = new HocrConverter(callback);
            return exportToHtmlAction.Process(this, flattenImages);
        }

        /// <summary>
        /// Converts PDF to another format. Information about errors is saved to stream.
        /// </summary>
        /// <param name="outputLogStream">Stream to save log about errors.</param>
        /// <param name="format">Target format.</param>
        /// <param name="action">An action to perform if error will occur.</param>
        /// <returns>Returns <c>true</c> if operation was successful.</returns>
        public bool Convert(Stream outputLogStream, PdfFormat format, ConvertErrorAction action)
        {
            ThrowIfDisposed();
            // This overload alone sets AutoRestoreForm to false before converting.
            Form.AutoRestoreForm = false;
            XmlTextWriter report = new XmlTextWriter(outputLogStream, null);

            bool isValid = WriteXml(report, format, false, action);
            AddPdfaMarker(isValid, format);

            return isValid;
        }

        internal void EnsureSharedResources()
        {
            IPdfObject sharedReference;
            IDictionaryNode resources;
            IPdfObject sharedObject = null;
            sharedReference = null;
            // Runs only when the catalog's sub-dictionary holds the entry. Every page lacking it
            // then receives one shared reference.
            if (this.coreDocument.GetCatalog().GetParent()[StringDecoder.Decode(-1297751245)].GetParent().Contains(StringDecoder.Decode(-1298003160)))
            {
                sharedObject = this.coreDocument.GetCatalog().GetParent()[StringDecoder.Decode(-1297751245)].GetParent()[StringDecoder.Decode(-1298003160)];
                sharedReference = sharedObject.GetDefaultColorSpace();
            }

            if (sharedObject != null)
            {
                foreach (Page page in Pages)
                {
                    resources = page.ResourceHolder.GetParent();
                    if (!resources.Contains(StringDecoder.Decode(-1298003160)))
                    {
                        // When the shared object had no reference, one is created once with the
                        // next object number and stored in both the catalog and the first page.
                        // Later pages reuse it.
                        if (sharedReference == null)
                        {
                            Resources.EnsureCreated(page);
                            sharedReference = new PdfIndirectReference((INodeInfo)resources, resources.XrefTable().GetNextObjectNumber(), 0, sharedObject);
                            this.coreDocument.GetCatalog().GetParent().SetItem(StringDecoder.Decode(-1298003160), sharedReference);
                            resources.SetItem(StringDecoder.Decode(-1298003160), sharedReference);
                        }
                        else
                        {
                            resources.SetItem(StringDecoder.Decode(-1298003160), sharedReference);
                        }
                    }
                }
            }
        }

        internal void ShareXObjectResources()
        {
            IPdfObject pageValue;
            IDictionaryNode itemDictionary;
            foreach (Page page in Pages)
            {
                // Reset for each page, so a created reference is shared only within one page.
                IListNode sharedReference = null;
                pageValue = null;
                if (page.ResourceHolder.GetParent().Contains(StringDecoder.Decode(-1298003160)))
                {
                    pageValue = page.ResourceHolder.GetParent()[StringDecoder.Decode(-1298003160)];
                    sharedReference = pageValue.GetDefaultColorSpace();
                }

                Resources.EnsureCreated(page);
                if (pageValue != null)
                {
                    IDictionaryNode dictionary = pageValue.GetParent();
                    if (dictionary != null && dictionary.Contains(StringDecoder.Decode(-1297908975)))
                    {
                        foreach (IPdfObject item in dictionary[StringDecoder.Decode(-1297908975)].GetParent().GetValues())
                        {
                            itemDictionary = item.GetParent();
                            // Only items of the matching type that lack the entry get the page's
                            // reference.
                            if (itemDictionary != null && itemDictionary.Contains(StringDecoder.Decode(-1297996671))
                                && itemDictionary[StringDecoder.Decode(-1297996671)].GetItems().GetName() == StringDecoder.Decode(-1297980377)
                                && !itemDictionary.Contains(StringDecoder.Decode(-1298003160)))
                            {
                                // The reference is created at most once per page and is also
                                // stored on that page's resources.
                                if (sharedReference == null)
                                {
                                    Resources.EnsureCreated(page);
                                    sharedReference = new PdfIndirectReference(pageValue as INodeInfo, (pageValue as INodeInfo).XrefTable().GetNextObjectNumber(), 0, pageValue);
                                    page.ResourceHolder.GetParent().SetItem(StringDecoder.Decode(-1298003160), sharedReference);
                                    // Read only for its side effect; the value is discarded.
                                    _ = page.Resources;
                                }
                                itemDictionary.SetItem(StringDecoder.Decode(-1298003160), sharedReference);
                            }
                        }
                    }
                }
            }
        }
    
    }
}
