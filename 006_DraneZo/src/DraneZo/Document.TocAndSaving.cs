/*
 * Lays out page content, rebuilds table-of-contents pages and their outlines, and writes the
 * document to a stream or file. Save leads to SaveInternal, which calls PrepareSaveStream, then
 * rawDocument.SaveAs, then FinishSave. PrepareSaveStream runs ProcessParagraphs, which lays out
 * ordinary pages, then RebuildTocPages, then ApplyLinkDestinations, then the deferred fragments.
 * After layout it does PDF/A and PDF/UA conversion, metadata transfer and action binding. The link
 * table and fragment list in ParagraphLayout2 are shared state, and they are cleared after every
 * layout pass. The file also handles XFDF annotation import and export, device output, metadata
 * removal, and format validation or conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using DraneZo.Multithreading;

namespace DraneZo
{
    public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
    {
        /// <summary>
        /// Returns the catalog map from the forms chain, or a new stream dictionary in the forms
        /// context when that lookup yields null, so callers always get a map.
        /// </summary>
        private INamedValueMap GetCatalog()
        {
            var catalog = rawDocument.GetForms().__n4d0b0a5ff71ff5ddedb03382().clkt();
            if (catalog != null)
                return catalog;
            return PdfObjectFactory.CreateStreamDictionary((DocumentContext)rawDocument.GetForms(), null);
        }

        /// <summary>
        /// Same fallback pattern as GetCatalog: when clku yields null, a new empty array in the
        /// forms context is returned instead.
        /// </summary>
        private IMutableNodeList GetPageTree()
        {
            var pageTree = rawDocument.GetForms().__n4d0b0a5ff71ff5ddedb03382().clku();
            if (pageTree != null)
                return pageTree;
            return PdfObjectFactory.CreateArray((DocumentContext)rawDocument.GetForms());
        }

        /// <summary>
        /// This method and the next two differ only in the encoded path they resolve under the
        /// given map; each returns a new empty array when the path is absent.
        /// </summary>
        private IMutableNodeList GetEntryNodeOne(INamedValueMap map)
        {
            var node = SearchHelpers.ResolvePath(map, StringDecoder2.GetString(1581219577));
            if (node != null)
                return node;
            return PdfObjectFactory.CreateArray((DocumentContext)rawDocument.GetForms());
        }

        private IMutableNodeList GetEntryNodeTwo(INamedValueMap map)
        {
            var node = SearchHelpers.ResolvePath(map, StringDecoder2.GetString(1580271869));
            if (node != null)
                return node;
            return PdfObjectFactory.CreateArray((DocumentContext)rawDocument.GetForms());
        }

        private IMutableNodeList GetEntryNodeThree(INamedValueMap map)
        {
            var node = SearchHelpers.ResolvePath(map, StringDecoder2.GetString(1581156694));
            if (node != null)
                return node;
            return PdfObjectFactory.CreateArray((DocumentContext)rawDocument.GetForms());
        }

        /// <summary>
        /// Returns the page's own dictionary from hjyu, or a new stream dictionary when the page
        /// has none.
        /// </summary>
        private INamedValueMap GetPageDictionary(Page page)
        {
            var dictionary = page.hjyu();
            if (dictionary != null)
                return dictionary;
            return PdfObjectFactory.CreateStreamDictionary((DocumentContext)rawDocument.GetForms(), null);
        }

        /// <summary>
        /// When any TOC page copies headings to outlines, the outline tree is cleared once, before
        /// any page is rebuilt, so outlines from every such page accumulate into a fresh tree;
        /// break stops after the first match.
        /// </summary>
        private void RebuildTocPages(List<Page> tocPages)
        {
            foreach (var tocPage in tocPages)
            {
                if (tocPage.TocInfo.CopyToOutlines)
                {
                    Outlines.Clear();
                    break;
                }
            }

            foreach (var tocPage in tocPages)
            {
                // Checked once per TOC page so a long rebuild can be interrupted between pages.
                InterruptMonitor.ThrowIfInterrupted();
                tocPage.hjyx(Pages);
                // The count taken before hjzr shows how many overflow pages the TOC layout added;
                // the paragraph clone keeps a copy of the TOC content for the re-layout and
                // outline steps below.
                var pageCountBefore = Pages.Count;
                var paragraphs = tocPage.Paragraphs.Clone() as Paragraphs;
                tocPage.hjzr();
                // Runs only when the TOC grew and the document held more than one page. Example:
                // TOC at page 2 with 5 pages before and 7 after gives lastNumber 2+7-5 = 4, and
                // hmni receives 4-2+1 = 3.
                if (Pages.Count - pageCountBefore > 0 && pageCountBefore != 1)
                {
                    var tocNumber = tocPage.Number;
                    var tocInfo = tocPage.TocInfo;
                    var lastNumber = tocNumber + Pages.Count - pageCountBefore;
                    // Read before the insert below, so lastNumber still indexes the last overflow
                    // page under the old numbering.
                    var lastPageInfo = pageCollection[lastNumber].PageInfo;
                    tocInfo.hmni(lastNumber - tocNumber + 1);
                    // Inserting at tocNumber shifts the old TOC page and all its overflow pages up
                    // by one number.
                    var newPage = Pages.Insert(tocNumber);
                    newPage.PageInfo = lastPageInfo;
                    newPage.hjzi();
                    newPage.TocInfo = tocInfo;
                    newPage.TocInfo.hmnk(tocNumber);
                    newPage.Paragraphs = paragraphs;
                    // Headings whose destination page matches the new page by hkal are repointed
                    // to the new page object.
                    for (var index = 1; index < newPage.Paragraphs.Count; index++)
                    {
                        if (newPage.Paragraphs[index] is Heading heading
                            && heading.DestinationPage.hkal() == newPage.hkal())
                            heading.DestinationPage = newPage;
                    }
                    // Deletes the shifted old TOC page and its overflow pages, from the highest
                    // number down, so lower numbers stay valid while deleting. With tocNumber 2
                    // and lastNumber 4, pages 5, 4 and 3 go, leaving the new page at 2.
                    for (var number = lastNumber + 1; number >= tocNumber + 1; number--)
                        pageCollection.Delete(number);
                    // Takes a fresh copy of the new page's content before laying it out again;
                    // this copy feeds the outline step.
                    paragraphs = newPage.Paragraphs.Clone() as Paragraphs;
                    newPage.hjzr();
                }

                // Outlines come from the paragraph copy, not from the laid-out page.
                if (tocPage.TocInfo.CopyToOutlines)
                    BuildOutlinesFromHeadings(paragraphs);
                tocPage.hjyx(Pages);
                tocPage.hjzh();
                // Marked content is bound only after hjzh, using the page cache that the page's
                // hjxx holds.
                MarkedContentBinder.BindMarkedContent(tocPage, tocPage.hjxx.pageCache);
            }
        }

        /// <summary>
        /// Gives every collected link annotation a GoTo action to an XYZ destination at the top of
        /// its keyed page: left 0, top equal to the page height, zoom 0. Keys outside
        /// 1..Pages.Count are never visited.
        /// </summary>
        private void ApplyLinkDestinations()
        {
            if (ParagraphLayout2.pageLinks.Count <= 0)
                return;

            for (var number = 1; number <= Pages.Count; number++)
            {
                InterruptMonitor.ThrowIfInterrupted();
                if (ParagraphLayout2.pageLinks.ContainsKey(number) && ParagraphLayout2.pageLinks[number] != null)
                {
                    foreach (DraneZo.Annotations.LinkAnnotation link in ParagraphLayout2.pageLinks[number])
                        link.Action = new DraneZo.Annotations.GoToAction(
                            (DraneZo.Annotations.ExplicitDestination)DraneZo.Annotations.XYZExplicitDestination.CreateDestination(
                                Pages[number], 0d, Pages[number].Rect.Height, 0d, true));
                }
            }
        }

        /// <summary>
        /// Builds a nested outline from headings that have a TocPage and are in the list. A stack
        /// of (level, item) pairs tracks the open ancestors.
        /// </summary>
        private void BuildOutlinesFromHeadings(Paragraphs paragraphs)
        {
            var levels = new Stack<KeyValuePair<int, OutlineItemCollection>>();
            foreach (BaseParagraph paragraph in paragraphs)
            {
                var heading = paragraph as Heading;
                if (heading == null || heading.TocPage == null || !heading.IsInList)
                    continue;

                OutlineItemCollection parent = null;
                // Pops until the top has a lower level, which becomes the parent. Levels 1, 2, 2,
                // 1 give: a root, a child of it, a sibling child after the first 2 is popped, and
                // then a new root once the stack empties.
                while (levels.Count > 0)
                {
                    var top = levels.Peek();
                    if (top.Key < heading.Level)
                    {
                        parent = top.Value;
                        break;
                    }
                    levels.Pop();
                }

                var item = new OutlineItemCollection(Outlines)
                {
                    Title = heading.Text,
                    Action = new DraneZo.Annotations.GoToAction(heading.DestinationPage)
                };
                if (parent != null)
                    parent.Add(item);
                else
                    Outlines.Add(item);
                levels.Push(new KeyValuePair<int, OutlineItemCollection>(heading.Level, item));
            }
        }

        /// <summary>
        /// The early return leaves the hkbu flag set on Pages. hfnr and hfns bracket the layout
        /// work, and the finally also clears the default TOC info, the page links and the deferred
        /// fragments, so the next pass starts empty even after an exception or interrupt.
        /// </summary>
        public void ProcessParagraphs()
        {
            Pages.hkbu = true;
            if (!hfni())
                return;

            hfnr();
            try
            {
                var pagesToConstruct = new List<Page>();
                var tocPages = new List<Page>();
                // Tracks footer objects already seen. A footer shared by several pages is cloned
                // for each later page, so every page ends up with its own instance; the clone is
                // added to the set as well.
                HashSet<HeaderFooter> footers = null;
                Page page = null;
                for (var i = 1; i <= Pages.Count; ++i)
                {
                    page = Pages[i];
                    if (page.Footer != null)
                    {
                        if (footers == null)
                            footers = new HashSet<HeaderFooter>();
                        if (footers.Contains(page.Footer))
                        {
                            var cloned = (HeaderFooter)page.Footer.Clone();
                            page.Footer = cloned;
                            footers.Add(cloned);
                        }
                        else
                            footers.Add(page.Footer);
                    }

                    // Rejects a page whose margins exceed its size in either direction. For
                    // example, height 100 with top 60 and bottom 50 gives 110, which throws.
                    if (page.PageInfo.Height < page.PageInfo.Margin.Top + page.PageInfo.Margin.Bottom
                        || page.PageInfo.Width < page.PageInfo.Margin.Left + page.PageInfo.Margin.Right)
                        throw new Exception(StringDecoder2.GetString(1581156725));

                    // defaultPageInfo replaces a page's own info only on pages with content or TOC
                    // info, and only when hkdt returns true.
                    if (page.Paragraphs.Count > 0 || page.TocInfo != null)
                    {
                        if (defaultPageInfo != null)
                        {
                            var transform = page.PageInfo.hkdt();
                            if (transform)
                                page.PageInfo = defaultPageInfo;
                        }
                    }

                    // Every page passes through hjzi, whether or not it has content.
                    page.hjzi();

                    // TOC pages are deferred to RebuildTocPages. Other pages are constructed only
                    // if they have paragraphs, a header, a footer or a background; empty pages are
                    // left as they are.
                    if (page.TocInfo != null)
                        tocPages.Add(page);
                    else if (page.Paragraphs.Count > 0
                        || page.Header != null
                        || page.Footer != null
                        || page.BackgroundImage != null)
                    {
                        pagesToConstruct.Add(page);
                        page.hjyx(Pages);
                    }
                }
                // Construction runs after the scan, once every page has been through hjzi. Each
                // page's Paragraphs is then replaced with an empty collection.
                foreach (var pg in pagesToConstruct)
                {
                    if (BaseParagraph.hewd() && pg.Paragraphs.hkfv())
                        pg.Paragraphs.hkfw();
                    pg.hjzr();
                    pg.Paragraphs = new Paragraphs();
                }

                // Second pass over Pages.Count as it stands now, since construction may have added
                // pages; TOC pages are skipped here.
                for (var i = 1; i <= Pages.Count; ++i)
                {
                    page = Pages[i];
                    if (page.TocInfo == null)
                    {
                        // Only for the final page with a footer: the footer's header paragraphs
                        // are appended to its owner's paragraphs, and the left distance is raised
                        // to at least the bottom distance.
                        if (i == pageCollection.Count && page.Footer != null)
                        {
                            foreach (var paragraph in page.Footer.GetHeaderParagraphs())
                                page.Footer.GetOwner().GetParagraphs().Add(paragraph);
                            if (page.Footer.GetDistanceBottom() > page.Footer.GetDistanceLeft())
                                page.Footer.SetDistanceLeft(page.Footer.GetDistanceBottom());
                        }
                        page.hjzh();
                    }
                }

                // TOC rebuild runs after ordinary pages are done, and link destinations run after
                // it, so page numbers already include the pages the TOC rebuild inserted and
                // deleted.
                RebuildTocPages(tocPages);
                ApplyLinkDestinations();

                // Count is re-read each iteration, so fragments appended during fuqz are also
                // processed.
                for (var i = 0; i < ParagraphLayout2.deferredFragments.Count; i++)
                    ParagraphLayout2.deferredFragments[i].fuqz();
            }
            finally
            {
                hfns();
                Heading.GetDefaultTocInfo().hmnf().Clear();
                ParagraphLayout2.pageLinks.Clear();
                ParagraphLayout2.deferredFragments.Clear();
            }
        }

        /// <summary>
        /// After the main save, a PDF/A document in a readable stream gets a second pass through
        /// hfof with the encryption settings. The stream is rewound first only when it is seekable.
        /// </summary>
        public void Save(Stream output)
        {
            SaveInternal(output, null);
            if (IsPdfaCompliant && output.CanRead)
            {
                hfnj(false);
                if (output.CanSeek)
                    output.Seek(0, SeekOrigin.Begin);
                hfof(output, encryptionPassword, CustomSecurityHandler, encryptionOptions);
            }
        }

        /// <summary>
        /// Runs the synchronous Save on the thread pool; the token only prevents the task from
        /// starting.
        /// </summary>
        public Task SaveAsync(Stream output, CancellationToken cancellationToken)
        {
            return Task.Run(() => Save(output), cancellationToken);
        }

        // The interrupt check registered for the save in progress; released when the save ends.
        private CancellationTokenRegistration saveInterruptRegistration;

        /// <summary>
        /// Prepare, write, then finish. Resetting the registration to default afterwards makes a
        /// later Dispose on it harmless when the next save registers nothing.
        /// </summary>
        private void SaveInternal(Stream output, SaveOptions saveOptions)
        {
            try
            {
                var stream = PrepareSaveStream(output, saveOptions);
                rawDocument.SaveAs(stream, saveOptions);
                FinishSave(stream);
            }
            finally
            {
                saveInterruptRegistration.Dispose();
                saveInterruptRegistration = default(CancellationTokenRegistration);
            }
        }

        /// <summary>
        /// Same sequence as SaveInternal, except that rawDocument.SaveAs runs on the thread pool
        /// and is awaited.
        /// </summary>
        private async Task SaveInternalAsync(Stream output, SaveOptions saveOptions, CancellationToken cancellationToken)
        {
            try
            {
                var stream = PrepareSaveStream(output, saveOptions);
                await Task.Run(() => rawDocument.SaveAs(stream, saveOptions), cancellationToken);
                FinishSave(stream);
            }
            finally
            {
                saveInterruptRegistration.Dispose();
                saveInterruptRegistration = default(CancellationTokenRegistration);
            }
        }

        /// <summary>
        /// Does all pre-write work and returns the TrackingStream wrapper that rawDocument.SaveAs
        /// writes into.
        /// </summary>
        private Stream PrepareSaveStream(Stream output, SaveOptions saveOptions)
        {
            // When a thread-local InterruptMonitor exists, cancelling its token invokes
            // ThrowIfInterrupted for the rest of the save.
            if (InterruptMonitor.ThreadLocalInstance != null)
                saveInterruptRegistration = InterruptMonitor.ThreadLocalInstance.CancellationToken.Register(InterruptMonitor.ThrowIfInterrupted);
            if (taggedContent != null)
                taggedContent.PreSave();
            // When the current stream is already a TrackingStream, its logical length seeds the
            // new wrapper; otherwise the wrapper starts at 0.
            long logicalLength = 0;
            if (rawDocument.GetAnnotations().__n74b1fb1dc4916e6590343cda().__n95a2d2bc12cb8757988b2016() is TrackingStream)
                logicalLength = (rawDocument.GetAnnotations().__n74b1fb1dc4916e6590343cda().__n95a2d2bc12cb8757988b2016() as TrackingStream).GetLogicalLength();

            ThrowIfDisposed();
            ValidateSignatureState();
            var trackingStream = new TrackingStream(output, logicalLength);
            if (Pages.hkbw())
                UniquifyAnnotationNames();
            // A TOC title is centered and inserted as the first paragraph before layout, so it is
            // laid out with the TOC content.
            foreach (var page in Pages)
                if (page != null && page.TocInfo != null && page.TocInfo.Title != null)
                {
                    page.TocInfo.Title.HorizontalAlignment = HorizontalAlignment.Center;
                    page.Paragraphs.Insert(0, page.TocInfo.Title);
                }

            // Layout must finish before conversion and metadata work, because both act on the
            // built pages.
            ProcessParagraphs();
            hfoq();
            PdfHtmlRenderer.ClearSharedFonts();
            if (Pages.Count == 0)
                IsLinearized = false;
            {
                // The memory stream only collects the conversion log, which is discarded when the
                // using block ends.
                using (var memoryStream = new MemoryStream())
                {
                    var tw = new XmlTextWriter(memoryStream, null);
                    // hfla is set only while the PDF/A check runs. Unless low-memory mode is on,
                    // compliance is removed when hfnu has no format or the conversion fails.
                    if (IsPdfaCompliant)
                    {
                        hfla = true;
                        var nullable = hfnu();
                        if (!lowMemoryMode && (!nullable.HasValue || !RunConversion(tw, nullable.Value, true, ConvertErrorAction.None)))
                            RemovePdfaCompliance();
                        hfla = false;
                    }
                    // The PDF/UA conversion writes its log to Stream.Null, so only its effect on
                    // the document remains.
                    if (IsPdfUaCompliant && hfni() && !lowMemoryMode)
                        this.Convert(Stream.Null, PdfFormat.PDF_UA_1, ConvertErrorAction.None);
                }
                if (taggedContent != null)
                    taggedContent.Save();
                foreach (var metadata in metadataList)
                    metadata.hjjk();
                ApplyOutlineActions();
                ApplyDocumentActions();
            }
            {
                var pages = Pages;
                {
                    var args = new object[2] { pages, saveOptions };
                    // Passes the pages and save options to hnie as a two-element argument array.
                    ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "BPV?uCi+'O", args);

                    // Applies only to documents whose version is 2.0. Info entries are moved into
                    // XMP metadata, and a Metadata object is created when entries exist but none
                    // is present.
                    if (rawDocument.GetVersion() == 2d)
                    {
                        var keys = new List<string>(infoEntries.Keys);
                        if (keys.Count > 0 && Metadata == null)
                            documentMetadata = new Metadata();
                        // Walks a copied key list backwards, so removing entries from infoEntries
                        // never disturbs the keys still to visit.
                        for (var index = infoEntries.Keys.Count - 1; index >= 0; index--)
                        {
                            var key = StringDecoder2.GetString(1581156650) + keys[index];
                            key = key.Replace(StringDecoder2.GetString(1580706615), string.Empty);
                            var value = infoEntries[keys[index]];
                            // With isTransferInfo, a key missing from Metadata is added under an
                            // escaped qualified name, and an existing key is overwritten.
                            if (isTransferInfo && !Metadata.ContainsKey(key))
                            {
                                var qualifiedName = XmlNames.EscapeQualifiedName(key);
                                Metadata.Add(qualifiedName, (XmpValue)value);
                            }
                            else if (isTransferInfo)
                                Metadata[key] = new XmpValue(value);
                            // Two encoded keys stay in infoEntries; every other transferred entry
                            // is removed.
                            if (keys[index] != StringDecoder2.GetString(1580230178) && keys[index] != StringDecoder2.GetString(1580230351))
                                infoEntries.Remove(keys[index]);
                        }

                        infoEntries.hfvt(2d);

                        var formsEntries = rawDocument.GetForms().__na9da9eac0c02df734c1add76();
                        // Removes one encoded child from a nested forms entry only when both
                        // levels exist.
                        if (formsEntries.ContainsKey(StringDecoder2.GetString(1581158179)))
                        {
                            var entry = formsEntries[StringDecoder2.GetString(1581158179)].__na9da9eac0c02df734c1add76();
                            if (entry.ContainsKey(StringDecoder2.GetString(1581156671)))
                                entry.RemoveChild(StringDecoder2.GetString(1581156671));
                        }

                        if (isTransferInfo)
                            hfok(rawDocument as SecuredPdfDocument, documentMetadata);
                        // A PDF/A document left with no Info entries loses the matching root
                        // child.
                        if (IsPdfaCompliant && Info.Count == 0)
                            rawDocument.GetDocumentRoot().RemoveChild(StringDecoder2.GetString(1580230507));
                    }

                    return trackingStream;
                }
            }
        }

        /// <summary>
        /// Binds each of the five document event actions that is set to the forms context; unset
        /// events are skipped.
        /// </summary>
        private void ApplyDocumentActions()
        {
            if (Actions.AfterPrinting != null)
                Actions.AfterPrinting.__n54a660485a555d5b50373902(rawDocument.GetForms());
            if (Actions.AfterSaving != null)
                Actions.AfterSaving.__n54a660485a555d5b50373902(rawDocument.GetForms());
            if (Actions.BeforeClosing != null)
                Actions.BeforeClosing.__n54a660485a555d5b50373902(rawDocument.GetForms());
            if (Actions.BeforePrinting != null)
                Actions.BeforePrinting.__n54a660485a555d5b50373902(rawDocument.GetForms());
            if (Actions.BeforeSaving != null)
                Actions.BeforeSaving.__n54a660485a555d5b50373902(rawDocument.GetForms());
        }

        /// <summary>
        /// Binds every outline item's action to the forms context; items without an action are
        /// skipped.
        /// </summary>
        private void ApplyOutlineActions()
        {
            foreach (var itm in Outlines)
            {
                if (itm.Action == null)
                    continue;
                itm.Action.__n54a660485a555d5b50373902(rawDocument.GetForms());
            }
        }

        /// <summary>
        /// Rewinds the written stream when it is seekable, and resets PageInfo to null when a
        /// default exists and hkdt returns true.
        /// </summary>
        private void FinishSave(Stream stream)
        {
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);
            MemoryMonitor.GetInstance().SetLong(1L);
            if (defaultPageInfo != null && PageInfo.hkdt())
                PageInfo = null;
        }

        /// <summary>
        /// Gives form-field annotations names that are unique across all pages. The dictionary maps
        /// each name to the first object that claimed it.
        /// </summary>
        internal void UniquifyAnnotationNames()
        {
            var annotationsByName = new DefaultValueDictionary<string, IChannelState>();
            foreach (var page in Pages)
            {
                IChannelState annot1 = null;
                foreach (var item in page.Annotations)
                {
                    annot1 = item.heal();
                    // Climbs parent links while the parent has a name entry and is a different
                    // object, stopping at the topmost named ancestor.
                    while (annot1.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580231945)))
                    {
                        var parent = annot1.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580231945)].GetWav();
                        if (parent == null
                            || parent.__na9da9eac0c02df734c1add76() == null
                            || !parent.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580565898))
                            || parent.__n36ed031f86baed71a7a0b0b7() == annot1.__n36ed031f86baed71a7a0b0b7())
                            break;
                        annot1 = parent;
                    }
                    // Only annotations that pass the encoded type test, or that carry the other
                    // encoded key, are checked for name clashes.
                    if (annot1.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580230355)) && annot1.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580230355)].GetYuv() != null
                        && annot1.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580230355)].GetYuv().__ncb307a60288bfc4318d72642() == StringDecoder2.GetString(1581219144)
                        || annot1.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580231742)))
                    {
                        if (annot1.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580565898)))
                        {
                            var baseAnnotationId = annot1.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580565898)].GetEpg().__n6297f837a6e8f7eac15a8e66();
                            var annotationId = baseAnnotationId + StringDecoder2.GetString(1580711826);
                            var prefixId = 0;
                            // A name that ends with the checked suffix, or that another object
                            // already holds, becomes base + suffix + counter. The counter rises
                            // from 1 until the name is free, and the name is rewritten only when
                            // the counter moved.
                            while (baseAnnotationId.EndsWith(StringDecoder2.GetString(1580636868))
                                || (annotationsByName.ContainsKey(baseAnnotationId)
                                    && annotationsByName[baseAnnotationId].__n36ed031f86baed71a7a0b0b7() != annot1.__n36ed031f86baed71a7a0b0b7()))
                            {
                                prefixId++;
                                baseAnnotationId = annotationId + prefixId;
                            }
                            if (prefixId > 0)
                                annot1.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580565898), new EncodedText2((DocumentContext)annot1, baseAnnotationId));
                            annotationsByName[baseAnnotationId] = annot1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls eoli(false) on the annotation's cross-reference entry.
        /// </summary>
        internal void DisableAnnotationFlag(IChannelState annotation)
        {
            annotation.GetXrefEntry().eoli(false);
        }

        /// <summary>
        /// Picks the output format from the lowercased extension, checking seven encoded extensions
        /// in turn. Any other extension, or none at all, is saved through SaveToFile.
        /// </summary>
        public void Save(string outputFileName)
        {
            var extension = Path.GetExtension(outputFileName).ToLower();
            if (extension == StringDecoder2.GetString(1580325214))
                Save(outputFileName, SaveFormat.Doc);
            else if (extension == StringDecoder2.GetString(1580271800))
                Save(outputFileName, SaveFormat.DocX);
            else if (extension == StringDecoder2.GetString(1580278939))
                Save(outputFileName, SaveFormat.Html);
            else if (extension == StringDecoder2.GetString(1580669796))
                Save(outputFileName, SaveFormat.Xml);
            else if (extension == StringDecoder2.GetString(1581157531))
                Save(outputFileName, SaveFormat.Excel);
            else if (extension == StringDecoder2.GetString(1581157551))
                Save(outputFileName, SaveFormat.Epub);
            else if (extension == StringDecoder2.GetString(1581213848))
                Save(outputFileName, SaveFormat.Pptx);
            else
                SaveToFile(outputFileName);
        }

        /// <summary>
        /// Thread-pool wrapper over Save(string); the token only stops the start.
        /// </summary>
        public Task SaveAsync(string outputFileName, CancellationToken cancellationToken)
        {
            return Task.Run(() => Save(outputFileName), cancellationToken);
        }

        /// <summary>
        /// FileMode.Create truncates any existing file. The file is closed before the second pass,
        /// which receives the full path through the password field.
        /// </summary>
        private void SaveToFile(string fileName)
        {
            ThrowIfDisposed();
            ValidateSignatureState();
            using (var fileStream = new FileStream(fileName, FileMode.Create))
                SaveInternal(fileStream, null);
            password = Path.GetFullPath(fileName);
            if (NeedsSecondPass())
            {
                hfnj(false);
                FreeMemory();
                hfof(password, encryptionPassword, CustomSecurityHandler, encryptionOptions);
            }
        }

        /// <summary>
        /// Same as SaveToFile, but awaits the write; the path is recorded inside the using block,
        /// and the second pass runs after the file is closed.
        /// </summary>
        private async Task SaveToFileAsync(string fileName, CancellationToken cancellationToken)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Create))
            {
                await SaveInternalAsync(fileStream, null, cancellationToken);
                password = Path.GetFullPath(fileName);
            }
            if (NeedsSecondPass())
            {
                hfnj(false);
                FreeMemory();
                hfof(password, encryptionPassword, CustomSecurityHandler, encryptionOptions);
            }
        }

        /// <summary>
        /// File.Create replaces any existing file, and the file is closed after export.
        /// </summary>
        public void ExportAnnotationsToXfdf(string fileName)
        {
            ThrowIfDisposed();
            using (var fileStream = File.Create(fileName))
                FormXmlExporter.SaveAnnotations(fileStream, this);
        }

        /// <summary>
        /// The caller keeps ownership of the stream; it is neither closed nor rewound.
        /// </summary>
        public void ExportAnnotationsToXfdf(Stream stream)
        {
            ThrowIfDisposed();
            FormXmlExporter.SaveAnnotations(stream, this);
        }

        /// <summary>
        /// Every SendTo overload checks disposal, then hands the document to the device unchanged;
        /// page ranges are passed through without checks here.
        /// </summary>
        public void SendTo(DraneZo.Devices.DocumentDevice device, Stream output)
        {
            ThrowIfDisposed();
            device.Process(this, output);
        }

        public void SendTo(DraneZo.Devices.DocumentDevice device, int fromPage, int toPage, Stream output)
        {
            ThrowIfDisposed();
            device.Process(this, fromPage, toPage, output);
        }

        public void SendTo(DraneZo.Devices.DocumentDevice device, string outputFileName)
        {
            ThrowIfDisposed();
            device.Process(this, outputFileName);
        }

        public void SendTo(DraneZo.Devices.DocumentDevice device, int fromPage, int toPage, string outputFileName)
        {
            ThrowIfDisposed();
            device.Process(this, fromPage, toPage, outputFileName);
        }

        /// <summary>
        /// When the encoded metadata key exists, the referenced object goes to
        /// __n1baf642a5d1548acdc6a6f73 and the key is removed; otherwise nothing happens.
        /// </summary>
        public void RemoveMetadata()
        {
            ThrowIfDisposed();
            if (rawDocument.GetForms().__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1581192042)))
            {
                var metadataStream = rawDocument.GetForms().__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1581192042)).GetWav();
                rawDocument.GetForms().__nbf4de1c10f1baece75e16c6f().__n1baf642a5d1548acdc6a6f73(metadataStream);
                rawDocument.GetForms().__na9da9eac0c02df734c1add76().RemoveChild(StringDecoder2.GetString(1581192042));
            }
        }

        /// <summary>
        /// RefreshAnnotations runs after the read so the document reflects the imported
        /// annotations.
        /// </summary>
        public void ImportAnnotationsFromXfdf(string fileName)
        {
            ThrowIfDisposed();
            using (var fileStream = File.OpenRead(fileName))
                DraneZo.Annotations.XfdfReader.ReadAnnotations(fileStream, this);
            RefreshAnnotations();
        }

        public void ImportAnnotationsFromXfdf(Stream stream)
        {
            ThrowIfDisposed();
            DraneZo.Annotations.XfdfReader.ReadAnnotations(stream, this);
            RefreshAnnotations();
        }

        /// <summary>
        /// Writes the log to the named file and returns the result of RunConversion called with the
        /// same flag as the pre-save PDF/A check.
        /// </summary>
        public bool Validate(string outputLogFileName, PdfFormat format)
        {
            ThrowIfDisposed();
            var tw = new XmlTextWriter(outputLogFileName, null);
            return RunConversion(tw, format, true, ConvertErrorAction.None);
        }

        /// <summary>
        /// Adds the encoded XMP entry with value 0 only after a successful conversion to PDF/A-1A,
        /// 1B, 2A, 2B or 3B; any other format adds nothing.
        /// </summary>
        private void MarkPdfaCompliance(bool converted, PdfFormat format)
        {
            if (converted && (format == PdfFormat.PDF_A_1A || format == PdfFormat.PDF_A_1B || format == PdfFormat.PDF_A_2A ||
                             format == PdfFormat.PDF_A_2B || format == PdfFormat.PDF_A_3B))
                Metadata.Add(StringDecoder2.GetString(1580247269), new XmpValue(0));
        }

        /// <summary>
        /// Log goes to the named file, and the compliance marker is added only when conversion
        /// succeeds.
        /// </summary>
        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action, ConvertTransparencyAction transparencyAction)
        {
            ThrowIfDisposed();
            var tw = new XmlTextWriter(outputLogFileName, null);
            var converted = RunConversion(tw, format, false, action, transparencyAction);
            if (converted)
                MarkPdfaCompliance(converted, format);
            return converted;
        }

        /// <summary>
        /// The conversion result goes straight to MarkPdfaCompliance, which checks it there.
        /// </summary>
        public bool Convert(Stream outputLogStream, PdfFormat format, ConvertErrorAction action, ConvertTransparencyAction transparencyAction)
        {
            ThrowIfDisposed();
            var tw = new XmlTextWriter(outputLogStream, null);
            var converted = RunConversion(tw, format, false, action, transparencyAction);
            MarkPdfaCompliance(converted, format);
            return converted;
        }

        /// <summary>
        /// Uses ConvertTransparencyAction.Mask as the transparency handling.
        /// </summary>
        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action)
            => Convert(outputLogFileName, format, action, ConvertTransparencyAction.Mask);

        /// <summary>
        /// The options object carries the format and log settings, and the call is passed on to
        /// RunConversion with the flag false.
        /// </summary>
        public bool Convert(PdfFormatConversionOptions options)
            => RunConversion(options, false);
    }
}
