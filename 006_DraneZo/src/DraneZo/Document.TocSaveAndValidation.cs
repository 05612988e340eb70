/*
 * Lays out pending paragraphs into pages, rebuilds table-of-contents pages and outlines from their
 * headings, and writes the document to a stream or file, with PDF/A and PDF/UA validation and
 * conversion entry points alongside. A save runs through SaveToStream, which calls
 * PrepareSaveStream. PrepareSaveStream registers cancellation, lays out paragraphs through
 * ProcessParagraphs, applies compliance checks, metadata and actions, and returns the writer.
 * SaveToStream then writes the core document and calls FinalizeSave. Layout relies on link
 * annotations and numbered headings that BaseParagraphFactory collects while pages are built, and
 * ProcessParagraphs clears them when it ends. The file-name Save chooses an export format from the
 * extension and saves everything else as PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;

#pragma warning disable 1591
namespace DraneZo
{
    public sealed partial class Document : IDisposable, IFormContainer, IOwnerHolder
    {
        /// <summary>
        /// Returns the page's struct-parents collection when it has one; otherwise it creates a
        /// fresh dictionary owned by the catalog, so callers never receive null.
        /// </summary>
        private INamedNodeCollection GetPageDictionary(Page page)
        {
            INamedNodeCollection structParents = page.GetStructParents();
            if (structParents != null)
            {
                return structParents;
            }

            return PdfObjectFactory.CreateDictionary((INodeContainer)coreDocument.GetCatalog(), default(bool?));
        }

        /// <summary>
        /// Lays out each table-of-contents page after content pages are done, collapses any pages
        /// its layout spilled onto, and optionally rebuilds the document outline from the headings
        /// it lists.
        /// </summary>
        private void RebuildTocPages(List<Page> tocPages)
        {
            // Outlines are cleared at most once, and only if some TOC page copies into them, so
            // several such pages append to one freshly rebuilt outline instead of to stale
            // entries.
            foreach (Page page in tocPages)
            {
                if (page.TocInfo.CopyToOutlines)
                {
                    this.Outlines.Clear();
                    break;
                }
            }

            foreach (Page tocPage in tocPages)
            {
                // Checked once per TOC page so a cancelled save stops between pages rather than
                // mid-layout.
                DraneZo.Multithreading.InterruptMonitor.CheckInterruption();
                tocPage.DisconnectPage(Pages);
                // The page count before and after Exit shows how many extra pages this TOC page's
                // layout added.
                int pageCountBefore = Pages.Count;
                // A copy of the paragraphs is kept before Exit, because they are reused both for
                // the rebuilt page and for the outline.
                Paragraphs paragraphs = tocPage.Paragraphs.Clone() as Paragraphs;
                tocPage.Exit();
                // Rebuilds only when layout added pages and the document did not hold exactly one
                // page beforehand.
                if (Pages.Count - pageCountBefore > 0 && pageCountBefore != 1)
                {
                    int pageNumber = tocPage.Number;
                    TocInfo tocInfo = tocPage.TocInfo;
                    // For example, a TOC at page 2 that grows the document from 5 to 7 pages gives
                    // lastPageNumber 2 + 7 - 5 = 4, so the TOC now spans pages 2 to 4.
                    int lastPageNumber = pageNumber + Pages.Count - pageCountBefore;
                    // Captured before Insert shifts the numbering, so it refers to the last page
                    // the TOC produced.
                    PageInfo pageInfo = pageStore[lastPageNumber].PageInfo;
                    // For the example, this receives 4 - 2 + 1 = 3, the number of pages the TOC
                    // occupies.
                    tocInfo.SetCountToHide(lastPageNumber - pageNumber + 1);
                    // The new page takes the TOC's number. The pages it produced move up by one,
                    // to 3 through 5 in the example.
                    Page newPage = Pages.Insert(pageNumber);
                    newPage.PageInfo = pageInfo;
                    newPage.InitPageResource();
                    newPage.TocInfo = tocInfo;
                    newPage.TocInfo.SetPageNum(pageNumber);
                    newPage.Paragraphs = paragraphs;
                    // Starts at index 1, skipping the first paragraph. That position holds the TOC
                    // title whenever PrepareSaveStream inserted one.
                    for (int index = 1; index < newPage.Paragraphs.Count; index++)
                    {
                        if (newPage.Paragraphs[index] is Heading)
                        {
                            Heading heading = newPage.Paragraphs[index] as Heading;
                            // Headings that pointed at this page number are re-pointed at the
                            // replacement page object that now holds that number.
                            if (heading.DestinationPage.GetNumber() == newPage.GetNumber())
                            {
                                heading.DestinationPage = newPage;
                            }
                        }
                    }

                    // Deletes the shifted TOC output from the highest number down, which is 5, 4
                    // and 3 in the example, so each removal leaves the numbers still to be deleted
                    // unchanged.
                    for (int number = lastPageNumber + 1; number >= pageNumber + 1; number--)
                    {
                        pageStore.Delete(number);
                    }

                    // Lays out the replacement page again, now with its page number and
                    // count-to-hide set.
                    newPage.Exit();
                }

                // Built from the copy taken before Exit, so the outline sees the headings as the
                // user added them.
                if (tocPage.TocInfo.CopyToOutlines)
                {
                    BuildOutlineFromHeadings(paragraphs);
                }

                // Disconnected again because Exit may have reattached it. Resources are then
                // finished and marked content is bound to the document's page states.
                tocPage.DisconnectPage(Pages);
                tocPage.FinishPageResource();
                TaggedContentBinder.BindMarkedContent(tocPage, tocPage.OwnerDocument.pageStates);
            }
        }

        /// <summary>
        /// Points every collected link annotation at the top-left of the page it was registered
        /// under. Keys of LinkAnnotations are 1-based page numbers.
        /// </summary>
        private void ApplyLinkAnnotationDestinations()
        {
            // Nothing was collected during layout, so there is no need to walk the pages.
            if (BaseParagraphFactory.LinkAnnotations.Count <= 0)
            {
                return;
            }

            for (int pageNumber = 1; pageNumber <= Pages.Count; pageNumber++)
            {
                DraneZo.Multithreading.InterruptMonitor.CheckInterruption();
                if (BaseParagraphFactory.LinkAnnotations.ContainsKey(pageNumber))
                {
                    if (BaseParagraphFactory.LinkAnnotations[pageNumber] != null)
                    {
                        foreach (DraneZo.Annotations.LinkAnnotation link in BaseParagraphFactory.LinkAnnotations[pageNumber])
                        {
                            // An XYZ destination with left 0, top equal to the page height and
                            // zoom 0, which in PDF means the current zoom is kept, opens at the
                            // top of that page.
                            link.Action = new DraneZo.Annotations.GoToAction(
                                DraneZo.Annotations.XYZExplicitDestination.CreateDestination(Pages[pageNumber], 0d,
                                    Pages[pageNumber].Rect.Height, 0d, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the listed headings into a nested outline. A stack of (level, item) pairs tracks
        /// the open path from the root.
        /// </summary>
        private void BuildOutlineFromHeadings(Paragraphs paragraphs)
        {
            Heading heading = default;
            // The top of the stack is always the most recent item at a level lower than anything
            // popped. For example, headings at levels 1, 2, 2 and 1 yield H1 at the root, two H2
            // items under it, and a second H1 at the root.
            Stack<KeyValuePair<int, OutlineItemCollection>> levels = new Stack<KeyValuePair<int, OutlineItemCollection>>();
            foreach (BaseParagraph paragraph in paragraphs)
            {
                Heading current = paragraph as Heading;
                heading = current;
                // Only headings that belong to a TOC page and are marked as in the list become
                // outline items.
                if (heading != null && heading.TocPage != null && heading.IsInList)
                {
                    OutlineItemCollection parent = null;
                    // Pops entries whose level is equal to or deeper than the current heading. The
                    // first shallower entry becomes the parent, and an empty stack means a root
                    // item.
                    while (levels.Count > 0)
                    {
                        KeyValuePair<int, OutlineItemCollection> top = levels.Peek();
                        if (top.Key < heading.Level)
                        {
                            parent = top.Value;
                            break;
                        }
                        else
                        {
                            levels.Pop();
                        }
                    }

                    // Each item opens the heading's destination page when clicked.
                    OutlineItemCollection item = new OutlineItemCollection(this.Outlines)
                    {
                        Title = heading.Text, Action = new DraneZo.Annotations.GoToAction(heading.DestinationPage)
                    };
                    if (parent != null)
                    {
                        parent.Add(item);
                    }
                    else
                    {
                        this.Outlines.Add(item);
                    }

                    // Pushed so later, deeper headings can nest under this item.
                    levels.Push(new KeyValuePair<int, OutlineItemCollection>(heading.Level, item));
                }
            }
        }

        /// <summary>
        /// Lays out every page's pending paragraphs, headers and footers, content pages first and
        /// TOC pages last, then fixes up links and heading numbers. Shared collector lists are
        /// cleared whether layout succeeds or fails.
        /// </summary>
        public void ProcessParagraphs()
        {
            // The processing flag is set even when nothing is pending and the method returns
            // early, so BeginParagraphProcessing is skipped in that case.
            Pages.isProcessing = true;
            if (!HasPendingParagraphs())
            {
                return;
            }

            BeginParagraphProcessing();
            try
            {
                List<Page> contentPages = new List<Page>();
                List<Page> tocPages = new List<Page>();
                HashSet<HeaderFooter> footers = null;
                // Pages are numbered from 1.
                for (int number = 1; number <= Pages.Count; number++)
                {
                    Page page = Pages[number];
                    if (page.Footer != null)
                    {
                        if (footers == null)
                        {
                            footers = new HashSet<HeaderFooter>();
                        }

                        // Pages that share one footer instance get their own clone, so later
                        // per-page footer changes, such as added paragraphs or offsets, stay on
                        // that page.
                        if (footers.Contains(page.Footer))
                        {
                            HeaderFooter footerCopy = (HeaderFooter)page.Footer.Clone();
                            page.Footer = footerCopy;
                            footers.Add(footerCopy);
                        }
                        else
                        {
                            footers.Add(page.Footer);
                        }
                    }

                    // A page whose margins add up to more than its height or width cannot hold
                    // content, so layout stops with an exception.
                    if (page.PageInfo.Height < page.PageInfo.Margin.Top + page.PageInfo.Margin.Bottom ||
                        page.PageInfo.Width < page.PageInfo.Margin.Left + page.PageInfo.Margin.Right)
                    {
                        throw new System.Exception(StringTable5.Lookup(-844168867));
                    }

                    // Pages that have content or a TOC, and whose PageInfo reports
                    // IsZaldeTorefault, take the document-level hdot page info when it is set.
                    if (page.Paragraphs.Count > 0 || page.TocInfo != null)
                    {
                        if (hdot != null && page.PageInfo.IsZaldeTorefault())
                        {
                            page.PageInfo = hdot;
                        }
                    }

                    page.InitPageResource();
                    // TOC pages are only collected here. They are laid out in RebuildTocPages
                    // after all content pages, so the headings they list already have destination
                    // pages.
                    if (page.TocInfo != null)
                    {
                        tocPages.Add(page);
                    }
                    else if (page.Paragraphs.Count > 0 || page.Header != null || page.Footer != null ||
                             page.BackgroundImage != null)
                    {
                        // Pages with nothing to draw stay attached and untouched. Pages with
                        // content are detached before layout.
                        contentPages.Add(page);
                        page.DisconnectPage(Pages);
                    }
                }

                for (int index = 0; index < contentPages.Count; index++)
                {
                    Page page = contentPages[index];
                    // Structure info is stripped from paragraphs when paragraph metadata is
                    // present, before layout.
                    if (BaseParagraph.HasMetaInfo() && page.Paragraphs.hasStructInfo())
                    {
                        page.Paragraphs.cleanStructInfo();
                    }

                    // Exit lays the page out, possibly adding overflow pages. The paragraphs are
                    // then replaced by an empty collection, which leaves nothing to lay out for
                    // this page on a later call.
                    page.Exit();
                    page.Paragraphs = new Paragraphs();
                }

                for (int number = 1; number <= Pages.Count; number++)
                {
                    Page page = Pages[number];
                    if (page.TocInfo == null)
                    {
                        // On the last page only, the footer's primary paragraphs are appended to
                        // its factory paragraphs. The footer offset is raised to at least the
                        // footer spacing.
                        if (number == pageStore.Count && page.Footer != null)
                        {
                            foreach (BaseParagraph paragraph in page.Footer.GetPrimaryParagraphs())
                            {
                                page.Footer.GetParagraphFactory().GetParagraphs().Add(paragraph);
                            }

                            if (page.Footer.GetSpacing() > page.Footer.GetOffset())
                            {
                                page.Footer.SetOffset(page.Footer.GetSpacing());
                            }
                        }

                        // Runs over the full page list, including pages added by overflow, but TOC
                        // pages are finished later in RebuildTocPages.
                        page.FinishPageResource();
                    }
                }

                // TOC layout must precede the link pass, because it can insert and delete pages
                // and change which page a number refers to.
                RebuildTocPages(tocPages);
                ApplyLinkAnnotationDestinations();
                // Heading numbers are rewritten only after every page exists and is numbered.
                for (int index = 0; index < BaseParagraphFactory.HeadingNumberList.Count; index++)
                {
                    BaseParagraphFactory.HeadingNumberList[index].UpdateTextAndSegmentNumbers();
                }
            }
            finally
            {
                // These lists are shared across runs, so they are emptied even when layout throws,
                // keeping entries from reaching the next save.
                EndParagraphProcessing();
                Heading.GetDefaultTocInfo().GetEntries().Clear();
                BaseParagraphFactory.LinkAnnotations.Clear();
                BaseParagraphFactory.HeadingNumberList.Clear();
            }
        }

        /// <summary>
        /// Writes the document to the caller's stream. For PDF/A documents whose stream is
        /// readable, the document is then reloaded from that output, rewinding it first when it is
        /// seekable.
        /// </summary>
        public void Save(System.IO.Stream output)
        {
            SaveToStream(output, null);
            if (this.IsPdfaCompliant)
            {
                if (output.CanRead)
                {
                    ReleaseDocument(false);
                    if (output.CanSeek)
                        output.Seek(0, System.IO.SeekOrigin.Begin);
                    OpenFromStream(output, encryptionPassword, CustomSecurityHandler, certificateEncryption);
                }
            }
        }

        /// <summary>
        /// Set by PrepareSaveStream and disposed by SaveToStream. Disposing a default registration,
        /// when no interrupt monitor exists, does nothing.
        /// </summary>
        private System.Threading.CancellationTokenRegistration saveCancellationRegistration;

        /// <summary>
        /// PrepareSaveStream does all preparation and returns the writer, and the core document is
        /// then serialized into it. The cancellation hookup is released in the finally block even
        /// if writing fails.
        /// </summary>
        private void SaveToStream(System.IO.Stream output, SaveOptions options)
        {
            System.IO.Stream stream = PrepareSaveStream(output, options);
            try
            {
                this.coreDocument.WriteTo(stream, options);
                FinalizeSave(stream);
            }
            finally
            {
                saveCancellationRegistration.Dispose();
            }
        }

        /// <summary>
        /// Prepares every part of the document that must be settled before serialization and
        /// returns a PdfStreamWriter over output. The order matters: paragraphs are laid out before
        /// compliance checks, and metadata and actions are applied after them.
        /// </summary>
        private System.IO.Stream PrepareSaveStream(System.IO.Stream output, SaveOptions options)
        {
            // A thread-local cancellation token triggers the interrupt check when cancelled. Any
            // earlier registration is disposed first so only one stays active.
            if (DraneZo.Multithreading.InterruptMonitor.ThreadLocalInstance != null)
            {
                System.Threading.CancellationToken token =
                    DraneZo.Multithreading.InterruptMonitor.ThreadLocalInstance.CancellationToken;
                saveCancellationRegistration.Dispose();
                saveCancellationRegistration =
                    token.Register(new Action(DraneZo.Multithreading.InterruptMonitor.CheckInterruption));
            }

            if (taggedContent != null)
            {
                taggedContent.PreSave();
            }

            // When the document was itself loaded from a PdfStreamWriter, its start offset carries
            // over to the new writer. Otherwise it is 0.
            long startOffset = 0;
            if (this.coreDocument.GetSource().GetReader().GetBaseStream() is PdfStreamWriter)
            {
                startOffset = (this.coreDocument.GetSource().GetReader().GetBaseStream() as PdfStreamWriter).GetStartOffset();
            }

            ThrowIfDisposed();
            ValidateSignatureState();
            PdfStreamWriter writer = new PdfStreamWriter(output, startOffset);
            if (Pages.HasAnnotations())
            {
                AssignAnnotationNames();
            }

            // A TOC title is centred and placed first on its page. RebuildTocPages relies on this
            // when it skips index 0.
            foreach (Page page in Pages)
            {
                if (page != null)
                {
                    if (page.TocInfo != null && page.TocInfo.Title != null)
                    {
                        page.TocInfo.Title.HorizontalAlignment = HorizontalAlignment.Center;
                        page.Paragraphs.Insert(0, page.TocInfo.Title);
                    }
                }
            }

            // Layout must happen before layers, pending content and PDF/A validation, which all
            // work on finished pages.
            ProcessParagraphs();
            ApplyLayersIfNeeded();
            ContentWriter4.ProcessPending();
            if (Pages.Count == 0)
                IsLinearized = false;
            // The validation log goes to an in-memory stream that is discarded. Only the pass or
            // fail result is used.
            using (var logStream = new System.IO.MemoryStream())
            {
                var logWriter = new System.Xml.XmlTextWriter(logStream, null);
                // isPrepared is true only while validation runs. Low-memory mode skips the check
                // entirely.
                if (this.IsPdfaCompliant)
                {
                    isPrepared = true;
                    PdfFormat? pdfaFormat = GetPdfaFormat();
                    if (!this.lowMemoryMode)
                    {
                        // An unknown PDF/A format or a failed validation removes the document's
                        // PDF/A compliance rather than aborting the save.
                        if (!pdfaFormat.HasValue ||
                            !ConvertToXmlWriter(logWriter, pdfaFormat.Value, true, ConvertErrorAction.None))
                            this.RemovePdfaCompliance();
                    }

                    isPrepared = false;
                }

                // PDF/UA conversion runs with its log sent to Stream.Null, and only while
                // paragraphs are still pending.
                if (this.IsPdfUaCompliant && HasPendingParagraphs() && !this.lowMemoryMode)
                {
                    this.Convert(System.IO.Stream.Null, DraneZo.PdfFormat.PDF_UA_1,
                        ConvertErrorAction.None);
                }
            }

            if (taggedContent != null)
            {
                taggedContent.Save();
            }

            foreach (Metadata item in metadataItems)
                item.Flush();
            InvokeOutlineActions();
            InvokeDocumentActions();
            // Pages and the save options go to the script engine as a two-element argument array.
            object[] arguments = new object[2];
            arguments[0] = Pages;
            arguments[1] = options;
            ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "3lJqQ`PfgB", arguments);
            // The remaining steps apply only to documents whose version is 2.0.
            if (this.coreDocument.GetVersion() == 2.0)
            {
                // Keys are copied first because the loop removes entries from hdom while walking
                // them.
                var keys = new List<string>(this.hdom.Keys);
                if (keys.Count > 0 && this.Metadata == null)
                {
                    this.hdoo = new Metadata();
                }

                // Each hdom key becomes an XMP property name through a lookup prefix and the
                // removal of a looked-up substring.
                for (int index = this.hdom.Keys.Count - 1; index >= 0; index--)
                {
                    string propertyName = string.Concat(StringTable5.Lookup(-844168946), keys[index]);
                    propertyName = propertyName.Replace(StringTable5.Lookup(-844756260), string.Empty);
                    string value = this.hdom[keys[index]];
                    // XMP metadata is written only when metadataSynced is set. Missing properties
                    // are added under an encoded name, and existing ones are overwritten.
                    if (this.metadataSynced)
                    {
                        if (!this.Metadata.ContainsKey(propertyName))
                        {
                            string encodedName = XmlNameEncoder.EncodeQualifiedName(propertyName);
                            this.Metadata.Add(encodedName, (XmpValue)value);
                        }
                        else
                        {
                            this.Metadata[propertyName] = new XmpValue(value);
                        }
                    }

                    // Every key except two looked-up ones leaves hdom once mirrored.
                    if (keys[index] != StringTable5.Lookup(-845039177) && keys[index] != StringTable5.Lookup(-845039036))
                    {
                        this.hdom.Remove(keys[index]);
                    }
                }

                this.hdom.ConvertToVersion(2.0);
                // One looked-up entry is removed from a catalog sub-dictionary when both are
                // present.
                var catalog = this.coreDocument.GetCatalog().AsDictionary();
                if (catalog.Contains(StringTable5.Lookup(-844167401)))
                {
                    var entry = catalog[StringTable5.Lookup(-844167401)].AsDictionary();
                    if (entry.Contains(StringTable5.Lookup(-844168941)))
                    {
                        entry.Remove(StringTable5.Lookup(-844168941));
                    }
                }

                if (this.metadataSynced)
                {
                    WriteMetadata(this.coreDocument as DocumentWriter, this.hdoo);
                }

                // For PDF/A documents with an empty Info collection, one looked-up entry is also
                // removed from the info dictionary.
                if (this.IsPdfaCompliant && this.Info.Count == 0)
                {
                    this.coreDocument.GetInfoDictionary().Remove(StringTable5.Lookup(-845039392));
                }
            }

            // The writer is created before the preparation steps but returned only after all of
            // them complete.
            return writer;
        }

        /// <summary>
        /// Each document-level action that is set is applied to the catalog, in a fixed order.
        /// Unset actions are skipped.
        /// </summary>
        private void InvokeDocumentActions()
        {
            switch (Actions.AfterPrinting)
            {
                case null:
                    break;
                default:
                    Actions.AfterPrinting.Apply(this.coreDocument.GetCatalog());
                    break;
            }

            if (Actions.AfterSaving != null)
            {
                Actions.AfterSaving.Apply(this.coreDocument.GetCatalog());
            }

            if (Actions.BeforeClosing != null)
            {
                Actions.BeforeClosing.Apply(this.coreDocument.GetCatalog());
            }

            if (Actions.BeforePrinting != null)
            {
                Actions.BeforePrinting.Apply(this.coreDocument.GetCatalog());
            }

            if (Actions.BeforeSaving != null)
            {
                Actions.BeforeSaving.Apply(this.coreDocument.GetCatalog());
            }
        }

        /// <summary>
        /// Applies the action of each item that enumerating Outlines yields, skipping items without
        /// one.
        /// </summary>
        private void InvokeOutlineActions()
        {
            foreach (OutlineItemCollection outline in this.Outlines)
            {
                OutlineItemCollection item = outline;
                if (item.Action != null)
                {
                    item.Action.Apply(this.coreDocument.GetCatalog());
                }
            }
        }

        /// <summary>
        /// Rewinds seekable streams after writing, counts one unit of consumption per save, and
        /// clears PageInfo when it only reported the default while hdot was set.
        /// </summary>
        private void FinalizeSave(System.IO.Stream stream)
        {
            if (stream.CanSeek)
            {
                // reset position only for seekable streams
                stream.Seek(0, System.IO.SeekOrigin.Begin);
            }

            LicenseManager.GetInstance().AddConsumption(1L);
            if (hdot != null && this.PageInfo.IsZaldeTorefault())
            {
                this.PageInfo = null;
            }
        }

        /// <summary>
        /// Walks every page's annotations, climbs to the topmost ancestor in the looked-up parent
        /// chain that carries a name, and renames clashing names so each is unique among nodes of
        /// different depth.
        /// </summary>
        internal void AssignAnnotationNames()
        {
            // Maps each name handed out so far to the node that owns it.
            SchemaDictionary<string, IFlowNode> namedAnnotations = new SchemaDictionary<string, IFlowNode>();
            foreach (Page page in Pages)
            {
                foreach (DraneZo.Annotations.Annotation annotation in page.Annotations)
                {
                    IFlowNode node = annotation.GetFlowNode();
                    // Climbing stops at a parent that is missing, is not a dictionary, has no
                    // name, or has the same depth as the current node.
                    while (node.AsDictionary().Contains(StringTable5.Lookup(-845035902)))
                    {
                        IFlowNode parent = node.AsDictionary()[StringTable5.Lookup(-845035902)].Resolve();
                        if (parent != null && parent.AsDictionary() != null &&
                            parent.AsDictionary().Contains(StringTable5.Lookup(-844883867)) &&
                            parent.GetDepth() != node.GetDepth())
                        {
                            node = parent;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Only nodes whose looked-up type key holds a particular name value, or that
                    // have another looked-up key, take part.
                    if (node.AsDictionary().Contains(StringTable5.Lookup(-845039016)) &&
                        node.AsDictionary()[StringTable5.Lookup(-845039016)].AsNameNode() != null &&
                        node.AsDictionary()[StringTable5.Lookup(-845039016)].AsNameNode().GetNext() == StringTable5.Lookup(-844187793)
                        || node.AsDictionary().Contains(StringTable5.Lookup(-845035597)))
                    {
                        if (node.AsDictionary().Contains(StringTable5.Lookup(-844883867)))
                        {
                            string baseName = node.AsDictionary()[StringTable5.Lookup(-844883867)].AsString().GetValue();
                            string name = baseName;
                            int suffix = 0;
                            // For example, if base name A is already held by a node of a different
                            // depth, the loop tries A, separator and 1, then A, separator and 2,
                            // until one is free. A name ending in the looked-up marker always gets
                            // a suffix. Nodes of equal depth may share a name.
                            while (name.EndsWith(StringTable5.Lookup(-844677469)) ||
                                   namedAnnotations.ContainsKey(name) &&
                                   namedAnnotations[name].GetDepth() != node.GetDepth())
                            {
                                suffix++;
                                name = string.Concat(baseName, StringTable5.Lookup(-844751033), suffix.ToString());
                            }

                            // The name entry is rewritten only when a suffix was needed.
                            if (suffix > 0)
                            {
                                node.AsDictionary().Set(StringTable5.Lookup(-844883867),
                                    new PdfString((INodeContainer)node, name));
                            }

                            // Recorded so later annotations see this name as taken.
                            namedAnnotations[name] = node;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the flag on the node's owner.
        /// </summary>
        internal void ClearAnnotationFlag(IFlowNode node)
        {
            var current = node;
            current.GetOwner2().SetFlag(false);
        }

        /// <summary>
        /// 	<para>Save PDF document in other formats beside default PDF (such as DOC, DOCX, HTML, etc).</para>
        /// </summary>
        public void Save(string outputFileName)
        {
            // The comparison is case-insensitive because the extension is lowercased. Each of
            // seven looked-up extensions maps to its SaveFormat export.
            string extension;
            extension = Path.GetExtension(outputFileName).ToLower();
            if (extension == StringTable5.Lookup(-845122903))
            {
                Save(outputFileName, SaveFormat.Doc);
                return;
            }

            if (extension == StringTable5.Lookup(-845108073))
            {
                Save(outputFileName, SaveFormat.DocX);
                return;
            }

            if (extension == StringTable5.Lookup(-845121290))
            {
                Save(outputFileName, SaveFormat.Html);
                return;
            }

            if (extension == StringTable5.Lookup(-844711502))
            {
                Save(outputFileName, SaveFormat.Xml);
                return;
            }

            if (extension == StringTable5.Lookup(-844168924))
            {
                Save(outputFileName, SaveFormat.Excel);
                return;
            }

            if (extension == StringTable5.Lookup(-844168920))
            {
                Save(outputFileName, SaveFormat.Epub);
                return;
            }

            if (extension == StringTable5.Lookup(-844168900))
            {
                Save(outputFileName, SaveFormat.Pptx);
                return;
            }

            // Any other extension, or none, is saved as PDF.
            SaveToFile(outputFileName);
        }

        /// <summary>
        /// Saves as PDF to a file, records its full path, and reopens the document from that file
        /// when RequiresSecuritySave reports it must.
        /// </summary>
        private void SaveToFile(string outputFileName)
        {
            ThrowIfDisposed();
            ValidateSignatureState();
            {
                // FileMode.Create creates the file or truncates an existing one.
                using (System.IO.FileStream fileStream =
                       new System.IO.FileStream(outputFileName, System.IO.FileMode.Create))
                {
                    SaveToStream(fileStream, null);
                    // The stored path is used when the document is reopened below.
                    hdon = Path.GetFullPath(outputFileName);
                }
            }

            // The document is released and its memory freed before reopening with the stored
            // password, security handler and certificate settings.
            if (RequiresSecuritySave())
            {
                ReleaseDocument(false);
                this.FreeMemory();
                OpenFromFile(hdon, encryptionPassword, CustomSecurityHandler, certificateEncryption);
            }
        }

        /// <summary>
        /// 	<para>Exports annotations to an XFDF file.</para>
        /// </summary>
        /// <param name="fileName"><para>Resulted file.</para>
        /// </param>
        public void ExportAnnotationsToXfdf(string fileName)
        {
            // File.Create overwrites an existing file. The stream is closed once writing ends.
            ThrowIfDisposed();
            using (System.IO.Stream stream = System.IO.File.Create(fileName))
            {
                XfdfWriter.WriteAnnotations(stream, this);
            }
        }

        /// <summary>
        /// 	<para>Exports annotations to an XFDF stream.</para>
        /// </summary>
        /// <param name="stream"><para>Resulted stream.</para>
        /// </param>
        public void ExportAnnotationsToXfdf(System.IO.Stream stream)
        {
            ThrowIfDisposed();
            XfdfWriter.WriteAnnotations(stream, this);
        }

        /// <summary>
        /// 	<para>Convert PDF document to another file format.</para>
        /// </summary>
        /// <param name="device"><para>Document device.</para>
        /// </param>
        /// <param name="output"><para>Output stream.</para>
        /// </param>
        public void SendTo(DraneZo.Devices.DocumentDevice device, System.IO.Stream output)
        {
            // Each SendTo overload checks disposal and then hands the document to the device.
            ThrowIfDisposed();
            device.Process(this, output);
        }

        /// <summary>
        /// 	<para>Convert PDF document to another file format.</para>
        /// </summary>
        /// <param name="device"><para>Document device.</para>
        /// </param>
        /// <param name="fromPage"><para>First page.</para>
        /// </param>
        /// <param name="toPage"><para>Last page.</para>
        /// </param>
        /// <param name="output"><para>Output stream.</para>
        /// </param>
        public void SendTo(DraneZo.Devices.DocumentDevice device, int fromPage, int toPage,
            System.IO.Stream output)
        {
            ThrowIfDisposed();
            device.Process(this, fromPage, toPage, output);
        }

        /// <summary>
        /// 	<para>Convert PDF document to another file format.</para>
        /// </summary>
        /// <param name="device"><para>Document device.</para>
        /// </param>
        /// <param name="outputFileName"><para>Output file name.</para>
        /// </param>
        public void SendTo(DraneZo.Devices.DocumentDevice device, string outputFileName)
        {
            ThrowIfDisposed();
            device.Process(this, outputFileName);
        }

        /// <summary>
        /// 	<para>Convert PDF document to another file format.</para>
        /// </summary>
        /// <param name="device"><para>Document device.</para>
        /// </param>
        /// <param name="fromPage"><para>First page.</para>
        /// </param>
        /// <param name="toPage"><para>Last page.</para>
        /// </param>
        /// <param name="outputFileName"><para>Output file name.</para>
        /// </param>
        public void SendTo(DraneZo.Devices.DocumentDevice device, int fromPage, int toPage, string outputFileName)
        {
            ThrowIfDisposed();
            device.Process(this, fromPage, toPage, outputFileName);
        }

        /// <summary>
        /// 	<para>Remove metadata of PDF document.</para>
        /// </summary>
        public void RemoveMetadata()
        {
            // Removes the catalog's metadata entry, if present, and the object it references.
            ThrowIfDisposed();
            if (this.coreDocument.GetCatalog().AsDictionary().Contains(StringTable5.Lookup(-844168768)))
            {
                // Resolved before the key is removed, so the referenced object can still be found
                // and dropped.
                var metadataNode = this.coreDocument.GetCatalog().AsDictionary().Get(StringTable5.Lookup(-844168768)).Resolve();
                this.coreDocument.GetCatalog().GetStyle().RemoveObject(metadataNode);
                this.coreDocument.GetCatalog().AsDictionary().Remove(StringTable5.Lookup(-844168768));
            }
        }

        /// <summary>
        /// 	<para>Imports annotations from XFDF file.</para>
        /// </summary>
        /// <param name="fileName"><para>XFDF file.</para>
        /// </param>
        public void ImportAnnotationsFromXfdf(string fileName)
        {
            ThrowIfDisposed();
            using (System.IO.Stream stream = System.IO.File.OpenRead(fileName))
            {
                DraneZo.Annotations.XfdfReader.ReadAnnotations(stream, this);
            }

            // Annotations are refreshed after reading so the imported entries become visible.
            RefreshAnnotations();
        }

        public void ImportAnnotationsFromXfdf(System.IO.Stream stream)
        {
            ThrowIfDisposed();
            DraneZo.Annotations.XfdfReader.ReadAnnotations(stream, this);
            RefreshAnnotations();
        }

        /// <summary>
        /// Validates PDF format.
        /// </summary>
        /// <param name="outputLogFileName">The name of xml file to save validation log to.</param>
        /// <param name="format">The conformance to validate.</param>
        /// <returns>Flag indicating validation conformance to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Validate(string outputLogFileName, PdfFormat format)
        {
            // Validation goes through the same path as conversion. The third argument is true
            // here, meaning check only, and false in the Convert overloads.
            ThrowIfDisposed();
            // The log is written as XML to the named file.
            System.Xml.XmlTextWriter logWriter = new System.Xml.XmlTextWriter(outputLogFileName, null);
            return ConvertToXmlWriter(logWriter, format, true, ConvertErrorAction.None);
        }

        /// <summary>
        /// Adds a looked-up identification entry with value 0 to the metadata, only after a
        /// successful conversion to one of the five listed PDF/A formats.
        /// </summary>
        private void AddPdfaIdentification(bool converted, PdfFormat format)
        {
            if (converted && (format == PdfFormat.PDF_A_1A || format == PdfFormat.PDF_A_1B ||
                              format == PdfFormat.PDF_A_2A || format == PdfFormat.PDF_A_2B ||
                              format == PdfFormat.PDF_A_3B))
            {
                this.Metadata.Add(StringTable5.Lookup(-845083441), new XmpValue(0));
            }
        }

        /// <summary>
        /// Converts PDF to format PDF/A-1b or PDF/A-1a.
        /// </summary>
        /// <param name="outputLogFileName">The name of xml file to save validation and conversion logs to.</param>
        /// <param name="format">The conformance.</param>
        /// <param name="action">The action to execute when one or more metadata elements can't be converted.</param>
        /// <param name="transparencyAction">Flatten or rasterize pages with transparency objects</param>
        /// <returns>Flag indicating conversion to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action,
            ConvertTransparencyAction transparencyAction)
        {
            // Converts, writing the log to a file, and on success tags the metadata with PDF/A
            // identification.
            ThrowIfDisposed();
            System.Xml.XmlTextWriter logWriter = new System.Xml.XmlTextWriter(outputLogFileName, null);
            bool converted = ConvertToXmlWriter(logWriter, format, false, action, transparencyAction);
            if (converted)
            {
                AddPdfaIdentification(converted, format);
            }

            return converted;
        }

        /// <summary>
        /// Converts PDF to format PDF/A-1b or PDF/A-1a.
        /// </summary>
        /// <param name="outputLogStream">The stream for writing information about validation and conversion.</param>
        /// <param name="format">The conformance.</param>
        /// <param name="action">The action to execute when one or more metadata elements can't be converted.</param>
        /// <param name="transparencyAction">Flatten or rasterize pages with transparency objects</param>
        /// <returns>Flag indicating conversion to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Convert(System.IO.Stream outputLogStream, PdfFormat format, ConvertErrorAction action,
            ConvertTransparencyAction transparencyAction)
        {
            ThrowIfDisposed();
            System.Xml.XmlTextWriter logWriter = new System.Xml.XmlTextWriter(outputLogStream, null);
            bool converted = ConvertToXmlWriter(logWriter, format, false, action, transparencyAction);
            AddPdfaIdentification(converted, format);
            return converted;
        }

        /// <summary>
        /// Converts PDF to format PDF/A-1b or PDF/A-1a.
        /// </summary>
        /// <param name="outputLogFileName">The name of xml file to save validation and conversion logs to.</param>
        /// <param name="format">The conformance.</param>
        /// <param name="action">The action to execute when one or more metadata elements can't be converted.</param>
        /// <returns>Flag indicating conversion to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action)
        {
            // Uses the Mask transparency action by default.
            return this.Convert(outputLogFileName, format, action, ConvertTransparencyAction.Mask);
        }

        /// <summary>
        /// Converts PDF to format PDF/A-1b or PDF/A-1a.
        /// </summary>
        /// <param name="options">Conversion options.</param>
        /// <returns>Flag indicating conversion to PDF/A format.</returns>
        public bool Convert(PdfFormatConversionOptions options)
        {
            // Runs ConvertWithOptions in conversion mode. Validate(options) runs it with true, for
            // check-only mode.
            return ConvertWithOptions(options, false);
        }

        /// <summary>
        /// Converts page to PNG format and saves into memory stream.
        /// </summary>
        /// <param name="page">The page for converting.</param>
        /// <returns>Memory stream containing image.</returns>
        public System.IO.MemoryStream ConvertPageToPNGMemoryStream(Page page)
        {
            // Delegates the rendering of one page to a PdfConverter over this document.
            return new DraneZo.Facades.PdfConverter(this).ConvertToMemoryStream(page);
        }

        /// <summary>
        /// Validates PDFformat.
        /// </summary>
        /// <param name="outputLogStream">The stream for writing information about validation.</param>
        /// <param name="format">The conformance to validate.</param>
        /// <returns>Flag indicating validation conformance to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Validate(System.IO.Stream outputLogStream, PdfFormat format)
        {
            ThrowIfDisposed();
            System.Xml.XmlTextWriter logWriter = new System.Xml.XmlTextWriter(outputLogStream, null);
            return ConvertToXmlWriter(logWriter, format, true, ConvertErrorAction.None);
        }

        /// <summary>
        /// Validates PDF/A-1b or PDF/A-1a format.
        /// </summary>
        /// <param name="options">Validation options.</param>
        /// <returns>Flag indicating validation conformance to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Validate(PdfFormatConversionOptions options)
        {
            ThrowIfDisposed();
            return ConvertWithOptions(options, true);
        }

        /// <summary>
        /// Runs an HocrTextLayer built from the callback over the document, flattening images when
        /// asked.
        /// </summary>
        public bool Convert(Document.CallBackGetHocrWithPage callback, bool flattenImages = false)
        {
            ThrowIfDisposed();
            HocrTextLayer textLayer = new HocrTextLayer(callback);
            return textLayer.ProcessDocument(this, flattenImages);
        }

        public bool Convert(Document.CallBackGetHocr callback, bool flattenImages = false)
        {
            ThrowIfDisposed();
            HocrTextLayer textLayer = new HocrTextLayer(callback);
            return textLayer.ProcessDocument(this, flattenImages);
        }

        /// <summary>
        /// Converts PDF to format PDF/A-1b or PDF/A-1a.
        /// </summary>
        /// <param name="outputLogStream">The stream for writing information about validation and conversion.</param>
        /// <param name="format">The conformance.</param>
        /// <param name="action">The action to execute when one or more metadata elements can't be converted.</param>
        /// <returns>Flag indicating conversion to PDF/A-1b or PDF/A-1a format.</returns>
        public bool Convert(System.IO.Stream outputLogStream, PdfFormat format, ConvertErrorAction action)
        {
            ThrowIfDisposed();
            // Unlike the other Convert overloads, this one turns off AutoRestoreForm before
            // converting.
            this.Form.AutoRestoreForm = false;
            System.Xml.XmlTextWriter logWriter = new System.Xml.XmlTextWriter(outputLogStream, null);
            bool converted = ConvertToXmlWriter(logWriter, format, false, action);
            AddPdfaIdentification(converted, format);
            return converted;
        }

        /// <summary>
        /// Makes pages that lack a looked-up resource entry share one object found through the
        /// catalog, creating that object from the first such page when the catalog entry resolves
        /// to nothing.
        /// </summary>
        internal void ShareResourceDictionary()
        {
            PdfObject shared;
            INamedNodeCollection pageDictionary;
            PdfObject entry = null;
            shared = null;
            if (this.coreDocument.GetCatalog().AsDictionary()[StringTable5.Lookup(-844731467)].AsDictionary()
                .Contains(StringTable5.Lookup(-845047438)))
            {
                entry = this.coreDocument.GetCatalog().AsDictionary()[StringTable5.Lookup(-844731467)]
                    .AsDictionary()[StringTable5.Lookup(-845047438)];
                shared = entry.Resolve();
            }

            // Runs only when the catalog sub-dictionary holds the entry.
            if (entry != null)
            {
                foreach (Page page in this.Pages)
                {
                    pageDictionary = page.PageObject.AsDictionary();
                    if (!pageDictionary.Contains(StringTable5.Lookup(-845047438)))
                    {
                        // Only the first page missing the entry creates a new shared object, which
                        // is set on both the catalog and the page. Later pages reuse it.
                        if (shared == null)
                        {
                            Resources.ReleaseFromPage(page);
                            shared = new IPropertyOwner((INodeContainer)pageDictionary, pageDictionary.GetStyle().GetOwner(), 0, entry);
                            this.coreDocument.GetCatalog().AsDictionary()
                                .Set(StringTable5.Lookup(-845047438), shared);
                            pageDictionary.Set(StringTable5.Lookup(-845047438), shared);
                        }
                        else
                        {
                            pageDictionary.Set(StringTable5.Lookup(-845047438), shared);
                        }
                    }
                }
            }
        }
    }
}
#pragma warning restore 1591
