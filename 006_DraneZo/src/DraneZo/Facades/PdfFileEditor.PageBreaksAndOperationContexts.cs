/*
 * Rescales page contents and splits pages at requested break points for the PDF editor, and adds
 * small holder classes that bind an editor to call arguments. ResizeContents wraps each chosen
 * page's old content in a form XObject and redraws it through one transformation matrix. It then
 * enlarges the page boxes and rescales XObject rectangles through ScaleRectangle and non-NoZoom
 * annotations through the same matrix. AddPageBreak hands the work to PageBreakApplier, which
 * treats the source pages as one vertical strip measured down from the top of page 1 and copies
 * each page's items onto new output pages, opening a fresh page when the head of a sorted break
 * queue is reached. The context classes each store an editor and arguments and forward them in
 * Invoke to one editor method, and CountingStream throws written bytes away while counting them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using QA = DraneZo.Annotations;
using OP = DraneZo.Operators;

namespace DraneZo.Facades
{
    /// <summary>
    /// <para>PdfFileEditor class can append one PDF file to another, can insert or delete 
    /// one PDF file into/from another at the specified pages.</para>.
    /// Note that document files can either be on a local disk or on the web server (when using ASP.NET)
    /// </summary>
    public sealed partial class PdfFileEditor : EditorBase
    {
        /// <summary>
        /// Resizes document. The content is transformed according to the parameters. Annotations are resized too.
        /// </summary>
        /// <param name="source">Document to modify</param>
        /// <param name="pages">Pages that need to be resized, starting from 1.</param>
        /// <param name="parameters">Parameters of resizing.</param>
        public void ResizeContents(Document source, int[] pages, ContentsResizeParameters parameters)
        {
            // Paired with Document.EndLicense in the finally block, so the license scope is closed
            // even when a page number is rejected part way through the loop.
            Document.ThisLicense();
            try
            {
                // The copier is built over the engine root of the same document and is passed to
                // BuildPageForm for every page; LoadDocument turns on deep copying and sets the
                // corrupted-object policy.
                IObjectCopier app = LoadDocument(source.EngineDocument.GetRootNode());
                // Overrides the size option that LoadDocument set, using this editor's
                // OptimizeSize.
                app.SetOptimizeSize(OptimizeSize);

                // A null array means every page, supplied by BuildPageRange(1, Count); an empty
                // array leaves the loop with no work.
                if (pages == null)
                    pages = BuildPageRange(1, source.Pages.Count);

                foreach (int pageNumber in pages)
                {
                    // Page numbers are 1-based; one out of range aborts with ArgumentException,
                    // but pages listed earlier in the array have already been resized by then.
                    if (pageNumber < 1 || pageNumber > source.Pages.Count)
                    {
                        throw new ArgumentException("Page number " + pageNumber + 
                            " isn't in a range of document pages (1.." + source.Pages.Count + ").");
                    }

                    // The page is edited in place through the document's own page collection.
                    Page newPage = source.Pages[pageNumber];

                    // Create form, that contains the content of source page
                    // Put it to the page resources
                    XForm oldForm = BuildPageForm(newPage, source, app);
                    // The form holding the old content must be in the page resources before the Do
                    // operator below can refer to it by name.
                    newPage.Resources.Forms.Add(oldForm);

                    Rectangle box = newPage.Rect;
                    // Row 0 is horizontal and row 1 vertical; element 0 is used as the content
                    // shift, element 1 as the new content size, and all three together as the new
                    // page extent.
                    double[][] translate = parameters.GetTranslate(box.Width, box.Height);

                    double newWidth = 0d;
                    double newHeight = 0d;
                    // Example: a page 600 wide with row 0 equal to {50, 500, 50} gives newWidth
                    // 600.
                    for (int i = 0; i <= 2; i++)
                    {
                        newWidth += translate[0][i];
                        newHeight += translate[1][i];
                    }

                    // These factors map the old page size onto the content size; with the numbers
                    // above hResize is 500 / 600 ≈ 0.833, and the matrix then shifts the scaled
                    // content right by 50.
                    double hResize = translate[0][1] / box.Width;
                    double vResize = translate[1][1] / box.Height;
                    // Matrix in PDF order [a b c d e f]: scale on the diagonal, no rotation or
                    // skew, and translation taken from element 0 of each row.
                    Matrix matrix = new Matrix(new double[] { 
                        hResize, 0d, 0d, 
                        vResize, 
                        translate[0][0], 
                        translate[1][0] });

                    // In the contents do the following:
                    // q
                    // [matrix to transform form] cm
                    // [form] Do
                    // Q
                    newPage.Contents.Clear();
                    // The old operators were cleared above and are replaced by q, cm, Do, Q; the
                    // GSave/GRestore pair limits the matrix to the form drawing.
                    newPage.Contents.Add(new OP.GSave());
                    newPage.Contents.Add(new OP.ConcatenateMatrix(matrix));
                    newPage.Contents.Add(new OP.Do(oldForm.Name));
                    newPage.Contents.Add(new OP.GRestore());

                    // Read before any box is changed; it is the base for the new size and for
                    // scaling the crop box.
                    Rectangle originalMediaBox = newPage.MediaBox;

                    // Reused here as the ratio of the new page extent to the old page size, no
                    // longer the content ratio.
                    hResize = newWidth / box.Width;
                    vResize = newHeight / box.Height;

                    // When the media box is bigger than the page rectangle, scaling it by the same
                    // ratio can exceed the summed extent, and the larger value wins. Example: Rect
                    // width 600, media width 700, newWidth 720 gives ratio 1.2 and a final width
                    // of 840.
                    newWidth = Math.Max(newWidth, originalMediaBox.Width * hResize);
                    newHeight = Math.Max(newHeight, originalMediaBox.Height * vResize);

                    // The new media box keeps the old lower-left corner and changes size only
                    // towards the upper right.
                    Rectangle newMediaBox = new Rectangle(originalMediaBox.LLX, originalMediaBox.LLY,
                        originalMediaBox.LLX + newWidth, originalMediaBox.LLY + newHeight, true);

                    // Read before Rect is overwritten, so the crop box is scaled from the old page
                    // rectangle.
                    Rectangle originalRect = newPage.Rect;
                    newPage.Rect = newMediaBox;
                    // The crop box is rescaled only when the page has one; ScaleRectangle returns
                    // the new media box itself when the old rectangle matched the old media box.
                    if (newPage.CropBox != null)
                    {
                        newPage.CropBox = ScaleRectangle(originalRect, originalMediaBox, newMediaBox);
                        // With ChangeMediaBox set, the media box is replaced by a clone of the
                        // scaled crop box instead of the grown box computed above.
                        if (parameters.ChangeMediaBox && newPage.MediaBox != null)
                            newPage.MediaBox = (Rectangle)newPage.CropBox.Clone();
                    }

                    // Each XObject in the page resources has its rectangle entry rescaled from the
                    // old page rectangle to the new media box; entries without that key are
                    // skipped inside ResizeAnnotationRect.
                    if (newPage.EnginePage.GetResources().GetXObjects() != null)
                        foreach (IDocumentObject obj in newPage.EnginePage.GetResources().GetXObjects())
                            ResizeAnnotationRect(obj.GetDictionary(), box, newMediaBox);

                    foreach (QA.Annotation annotation in newPage.Annotations)
                    {
                        // Annotations flagged NoZoom are left untouched; every other annotation is
                        // moved and scaled with the same matrix as the content.
                        if ((annotation.Flags & QA.AnnotationFlags.NoZoom) != 0)
                            continue;
                        annotation.ChangeAfterResize(matrix);
                    }
                }
            }
            finally
            {
                Document.EndLicense();
            }
        }

        /// <summary>
        /// Resizes every page of source, the same as passing null or the full page range to the
        /// three-argument overload.
        /// </summary>
        public void ResizeContents(Document source, ContentsResizeParameters parameters)
        {
            ResizeContents(source, BuildPageRange(1, source.Pages.Count), parameters);
        }
        
        /// <summary>
        /// Throws ArgumentException for a page number outside 1..Count.
        /// </summary>
        private void ValidatePageNumber(Document document, int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > document.Pages.Count)
                throw new ArgumentException("Page number " + pageNumber +
                    " isn't in a range of document pages (1.." + document.Pages.Count);
        }

        /// <summary>
        /// Creates the object copier that ResizeContents uses for building page forms: deep copying
        /// is on, corrupted objects are skipped only when CorruptedFileAction asks for ignoring
        /// them, and the size option is set from heuk.
        /// </summary>
        private IObjectCopier LoadDocument(INodeBase root)
        {
            IObjectCopier copier = new IObjectCopier(root);
            copier.SetDeepCopy(true);
            copier.SetIgnoreCorruptedObjects(
                CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorruptedObjects);
            copier.SetOptimizeSize(heuk);
            return copier;
        }

        /// <summary>
        /// Rescales the rectangle entry of an XObject dictionary in place; a null dictionary or one
        /// without the key is left alone.
        /// </summary>
        private void ResizeAnnotationRect(MetadataDictionary dictionary, Rectangle oldMediaBox, Rectangle mediaBox)
        {
            if (dictionary == null || !dictionary.ContainsKey(StringTable.GetString(936621160)))
                return;

            // The entry is read as four edges, scaled, and written back edge by edge into the same
            // layout object, so the dictionary itself changes.
            AnnotationRectangle element = new AnnotationRectangle(dictionary[StringTable.GetString(936621160)].GetLayout());
            Rectangle rect = new Rectangle(element.GetLLX(), element.GetLLY(), element.GetURX(), element.GetURY(), true);
            Rectangle placeholder = ScaleRectangle(rect, oldMediaBox, mediaBox);
            element.SetLLX(placeholder.LLX);
            element.SetLLY(placeholder.LLY);
            element.SetURX(placeholder.URX);
            element.SetURY(placeholder.URY);
        }

        /// <summary>
        /// Scales a box along with the media box.
        /// </summary>
        /// <param name="originalRect">Original rectangle</param>
        /// <param name="originalMediaBox">Original media box.</param>
        /// <param name="mediaBox">New media box.</param>
        /// <returns>Resized box.</returns>
        private Rectangle ScaleRectangle(Rectangle originalRect, Rectangle originalMediaBox, Rectangle mediaBox)
        {
            // Four cases, tried in order: a rectangle equal to the old media box within 0.001
            // becomes the new media box instance itself; one sharing the lower-left corner stays
            // anchored there; one sharing the upper-right corner stays anchored there; any other
            // is placed by scaling its centre.
            if (originalRect.NearEquals(originalMediaBox, 0.001))
                return mediaBox;

            // Size scales by the media box ratio on each axis; for example a width of 200 in a box
            // 600 wide that grows to 720 becomes 240.
            double scaleWidth = originalRect.Width * (mediaBox.Width / originalMediaBox.Width);
            double scaleHeight = originalRect.Height * (mediaBox.Height / originalMediaBox.Height);

            if (DictionaryHelper.AreEqual(originalRect.LLX, originalMediaBox.LLX) &&
                DictionaryHelper.AreEqual(originalRect.LLY, originalMediaBox.LLY))
                return new Rectangle(mediaBox.LLX, mediaBox.LLY,
                    mediaBox.LLX + scaleWidth, mediaBox.LLY + scaleHeight, true);

            // Reached only when the lower-left corners differ; the result is built from the new
            // upper-right corner, growing or shrinking towards the lower left.
            if (DictionaryHelper.AreEqual(originalRect.URX, originalMediaBox.URX) &&
                DictionaryHelper.AreEqual(originalRect.URY, originalMediaBox.URY))
                return new Rectangle(mediaBox.URX - scaleWidth, mediaBox.URY - scaleHeight,
                    mediaBox.URX, mediaBox.URY, true);

            Point originalMediaCenter = originalMediaBox.Center();
            Point mediaCenter = mediaBox.Center();
            Point center = originalRect.Center();
            // The centre is scaled by the ratio of the media box centres, not of their sizes.
            // Example: old media 0,0,600,800, new 0,0,720,960, rect 100,100,300,300: centres
            // 300,400 and 360,480, so rect centre 200,200 becomes 240,240, and with size 240 the
            // result is 120,120,360,360.
            Point scaledCenter = new Point(center.X * mediaCenter.X / originalMediaCenter.X,
                center.Y * mediaCenter.Y / originalMediaCenter.Y);
            return new Rectangle(scaledCenter.X - scaleWidth / 2, scaledCenter.Y - scaleHeight / 2,
                scaledCenter.X + scaleWidth / 2, scaledCenter.Y + scaleHeight / 2, true);
        }
        /// <summary>
        /// Adds a page break into the document.
        /// </summary>
        /// <param name="src">Source document.</param>
        /// <param name="dest">Document with page breaks.</param>
        /// <param name="pageBreaks">Page break options.</param>
        public void AddPageBreak(Document src, Document dest, PageBreak[] pageBreaks)
        {
            // All work happens in Run; the applier is used for one call only.
            PageBreakApplier breaker = new PageBreakApplier(src, dest, pageBreaks);
            breaker.Run();
        }
        
        /// <summary>
        /// Adds a page break into the document.
        /// </summary>
        /// <param name="src">Source document file name.</param>
        /// <param name="dest">Document file name with page breaks</param>
        /// <param name="pageBreaks">Page break options</param>
        public void AddPageBreak(string src, string dest, PageBreak[] pageBreaks)
        {
            // Loads source from the path and collects output in a new empty document, which is
            // written only after all breaks are applied.
            Document srcDoc = new Document(src);
            Document destDoc = new Document();

            AddPageBreak(srcDoc, destDoc, pageBreaks);

            // Only the destination document is saved, to the dest path.
            destDoc.Save(dest);
        }

        /// <summary>
        /// Adds a page break into the document.
        /// </summary>
        /// <param name="src">Source document stream.</param>
        /// <param name="dest">Document stream with page breaks</param>
        /// <param name="pageBreaks">Page break options</param>
        public void AddPageBreak(Stream src, Stream dest, PageBreak[] pageBreaks)
        {
            // Same flow as the path overload, reading from a stream and writing the result to
            // dest.
            Document srcDoc = new Document(src);
            Document destDoc = new Document();
            
            AddPageBreak(srcDoc, destDoc, pageBreaks);

            destDoc.Save(dest);
        }

        
        /// <summary>
        /// Represents page breaking.
        /// </summary>
        private sealed class PageBreakApplier
        {

            /// <summary>
            /// Original document.
            /// </summary>
            private readonly Document sourceDocument;

            /// <summary>
            /// Document with page breaks.
            /// </summary>
            private readonly Document targetDocument;

            /// <summary>
            /// Current height of the original document.
            /// </summary>
            private double accumulatedHeight;

            /// <summary>
            /// Offset at which the current output page starts.
            /// </summary>
            private double lastOutputOffset;

            /// <summary>
            /// Bottom position of the current element.
            /// </summary>
            private double breakOffset;

            /// <summary>
            /// Current page number.
            /// </summary>
            private int pageIndex;

            /// <summary>
            /// Page breaks.
            /// </summary>
            private Queue<PageBreak> pendingBreaks;

            /// <summary>
            /// Current original page.
            /// </summary>
            private Page currentSourcePage;

            /// <summary>
            /// Current new page.
            /// </summary>
            private Page currentOutputPage;

            /// <summary>
            /// Initializes a new instance of the <see cref="PageBreakApplier"/> class.
            /// </summary>
            /// <param name="src">Original document.</param>
            /// <param name="dest">Output document.</param>
            /// <param name="pageBreaks">Page break options.</param>
            public PageBreakApplier(Document src, Document dest, PageBreak[] pageBreaks)
            {
                // Only the documents and sorted breaks are stored here; Run resets pageIndex and
                // accumulatedHeight, and currentSourcePage starts null, so the first page adds no
                // height.
                sourceDocument = src;
                targetDocument = dest;
                // pageBreaks must not be null, since QueueBreaks enumerates it.
                QueueBreaks(pageBreaks);
            }


            /// <summary>
            /// Starts a new output page.
            /// </summary>
            /// <param name="height">Offset of the new page.</param>
            private void StartOutputPage(double height)
            {
                // New output pages take media, crop and trim boxes and rotation from the source
                // page being processed, so currentSourcePage must be set before this is called.
                currentOutputPage = targetDocument.Pages.Add();
                currentOutputPage.MediaBox = currentSourcePage.MediaBox;
                currentOutputPage.CropBox = currentSourcePage.CropBox;
                currentOutputPage.TrimBox = currentSourcePage.TrimBox;
                currentOutputPage.Rotate = currentSourcePage.Rotate;

                // height is an offset in the strip of all source pages, measured down from the top
                // of the first page; Run places items on this output page relative to it.
                lastOutputOffset = height;
            }

            /// <summary>
            /// Checks if the break is required.
            /// </summary>
            /// <param name="element">Page element after which the break would be inserted.</param>
            private void ApplyPageBreaks(BookletItem element)
            {
                // no more breaks
                if (pendingBreaks.Count == 0)
                    return;

                // Only the head of the queue is checked, so one call inserts at most one break;
                // later breaks wait for later items or pages.
                PageBreak pageBreak = pendingBreaks.Peek();

                // not the current page
                if (pageBreak.PageNumber != pageIndex)
                    return;

                // With an item, the break applies only once the item reaches below the break
                // position; without one, the break is placed at the end of the source page.
                if (element != null)
                {
                    // PDF y grows upwards: a break at or below the item's bottom edge means the
                    // item still lies wholly above it, so it stays on the current output page.
                    if (pageBreak.Position <= element.GetRectangle().LLY)
                        return;

                    double bottomPosition = pageBreak.Position;

                    // there can not be a break in the middle of the element
                    if (bottomPosition < element.GetRectangle().URY)
                        bottomPosition = element.GetRectangle().URY;

                    // Converts the y position into a strip offset. Example: page height 800,
                    // accumulatedHeight 0, break at 300, item from 250 to 350: the break is raised
                    // to 350, so the new page starts at offset 450 and the item moves onto it
                    // whole.
                    StartOutputPage(currentSourcePage.Rect.Height - bottomPosition + accumulatedHeight);

                    // Removed only after the page is opened, so the next item is tested against
                    // the next break.
                    pendingBreaks.Dequeue();

                    return;
                }

                // break at the end of the page
                StartOutputPage(currentSourcePage.Rect.Height + accumulatedHeight);

                // An end-of-page break starts the new output page at the offset where the next
                // source page begins.
                pendingBreaks.Dequeue();
            }

            /// <summary>
            /// Adds page breaks.
            /// </summary>
            public void Run()
            {
                // Walks source pages in order, keeping pageIndex 1-based to match
                // PageBreak.PageNumber and accumulatedHeight as the sum of Rect heights of all
                // earlier source pages.
                Page src;
                pageIndex = 0;
                accumulatedHeight = 0.0d;
                foreach (Page page in sourceDocument.Pages)
                {
                    src = page;
                    pageIndex++;

                    // base vertical shift
                    if (currentSourcePage != null)
                        accumulatedHeight += currentSourcePage.Rect.Height;

                    // The previous page's height has just been added, so accumulatedHeight is now
                    // this page's top offset in the strip.
                    currentSourcePage = src;
                    // no breaks, simply copy the page
                    if (pendingBreaks.Count == 0)
                    {
                        // Once the queue is empty, the remaining pages are added as they are,
                        // without item extraction or new layout.
                        targetDocument.Pages.Add(currentSourcePage);
                        continue;
                    }
                    // Each source page handled while breaks remain begins on a fresh output page
                    // whose start matches that page's top offset.
                    StartOutputPage(accumulatedHeight);

                    // The collector splits the page into items that are later added to an output
                    // page and moved vertically.
                    ItemCollector page_element = new ItemCollector(src);

                    List<BookletItem> elements = new List<BookletItem>();
                    foreach (BookletItem element in page_element.GetItems())
                        elements.Add(element);

                    // Sorted by BookletItem's own comparison; breaks are tested against items in
                    // this order.
                    elements.Sort();

                    foreach (BookletItem element in elements)
                    {
                        // check if a break is required
                        ApplyPageBreaks(element);

                        // Strip offset of the item's bottom edge.
                        breakOffset = accumulatedHeight + (src.Rect.Height - element.GetRectangle().LLY);

                        // don't forget to revert Y-axis (min Y value at the top of the page)
                        double yPos = currentOutputPage.Rect.Height - (breakOffset - lastOutputOffset);

                        // yPos puts the item's bottom at its distance below the start of the
                        // output page. Example: output page height 800 starting at offset 450,
                        // item bottom 250 on a source page 800 high with accumulatedHeight 0:
                        // breakOffset 550, yPos 800 - 100 = 700.
                        element.AddToPage(currentOutputPage);
                        element.Move(yPos);
                    }

                    // check if break is required at the end of the page
                    ApplyPageBreaks(null);

                    // Items from the collector are disposed after placement on the output pages.
                    foreach (BookletItem element in page_element.GetItems())
                        element.Dispose();
                }

                // Every output page, including pages copied unchanged, is repaired once all pages
                // are built.
                foreach (Page page in targetDocument.Pages)
                    page.GetEnginePage().Repair();
            }

            /// <summary>
            /// Sets the list of page breaks.
            /// </summary>
            /// <param name="breaks">Array of page breaks.</param>
            private void QueueBreaks(PageBreak[] breaks)
            {
                // Copies the array so sorting does not reorder the caller's array.
                List<PageBreak> tempList = new List<PageBreak>();

                foreach (PageBreak pageBreak in breaks)
                    tempList.Add(pageBreak);

                // Ordered by PageBreakComparer, then queued, so ApplyPageBreaks meets breaks in
                // that order.
                tempList.Sort(new PageBreakComparer());

                pendingBreaks = new Queue<PageBreak>(tempList);
            }
        }
        #region Save file using ASP.NET Response object

        /// <summary>
        /// Each context class below stores an editor and the arguments of one editor call, and
        /// Invoke forwards them unchanged; this one calls SplitFromFirst with a stream, page number
        /// and HTTP response.
        /// </summary>
        private sealed class SplitFromFirstContext
        {
            public PdfFileEditor editor;
            public System.IO.Stream sourceStream;
            public int pageNumber;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.SplitFromFirst(sourceStream, pageNumber, response);
            }
        }
        /// <summary>
        /// Forwards to Concatenate with an array of source documents and one destination document.
        /// </summary>
        private sealed class ConcatenateContext
        {
            public PdfFileEditor editor;
            public Document[] sources;
            public Document destination;
            internal void Invoke()
            {
                editor.Concatenate(sources, destination);
            }
        }
        /// <summary>
        /// Forwards to the path-based Insert with source path, insert position, inserted file path,
        /// page array and response.
        /// </summary>
        private sealed class InsertStringContext
        {
            public PdfFileEditor editor;
            public string sourcePath;
            public int insertAt;
            public string portPath;
            public int[] pages;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.Insert(sourcePath, insertAt, portPath, pages, response);
            }
        }
        /// <summary>
        /// Stream version of the insert context, with the same argument order and a response.
        /// </summary>
        private sealed class InsertStreamContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public int insertAt;
            public Stream insertStream;
            public int[] pages;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.Insert(sourceStream, insertAt, insertStream, pages, response);
            }
        }
        /// <summary>
        /// Forwards to the ResizeContents overload taking a stream, pages, parameters and response.
        /// </summary>
        private sealed class ResizeStreamContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public int[] pages;
            public ContentsResizeParameters resizeParameters;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.ResizeContents(sourceStream, pages, resizeParameters, response);
            }
        }
        /// <summary>
        /// Forwards three streams to MakeNUp in the stored order.
        /// </summary>
        private sealed class MakeNUpStreamContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public Stream destStream;
            public Stream outputStream;
            internal void Invoke() 
            {
                editor.MakeNUp(sourceStream, destStream, outputStream);
            }
        }

        /// <summary>
        /// Forwards to MakeBooklet with two streams and two page arrays.
        /// </summary>
        private sealed class MakeBookletStreamContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public Stream destStream;
            public int[] firstPages;
            public int[] secondPages;
            internal void Invoke()
            {
                editor.MakeBooklet(sourceStream, destStream, firstPages, secondPages);
            }
        }

        private sealed class ExtractContext
        {
            public PdfFileEditor editor;
            public string sourcePath;
            public int startPage;
            public int endPage;
            public string destPath;
            internal void Invoke()
            {
                // The only context that changes an argument: startPage and endPage are expanded
                // into a page array by BuildPageRange before Extract is called.
                editor.Extract(sourcePath, editor.BuildPageRange(startPage, endPage), destPath);
            }
        }
        /// <summary>
        /// Forwards to Append with one input path, several source paths, a page range and a
        /// response.
        /// </summary>
        private sealed class AppendContext
        {
            public PdfFileEditor editor;
            public string inputPath;
            public string[] sourcePaths;
            public int startPage;
            public int endPage;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.Append(inputPath, sourcePaths, startPage, endPage, response);
            }
        }
        /// <summary>
        /// Forwards to MakeBooklet with two streams and a page size.
        /// </summary>
        private sealed class MakeBookletSizeContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public Stream destStream;
            public PageSize pageSize;
            internal void Invoke()
            {
                editor.MakeBooklet(sourceStream, destStream, pageSize);
            }
        }

        /// <summary>
        /// Forwards to MakeBooklet with only the two streams.
        /// </summary>
        private sealed class MakeBookletSimpleContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public Stream destStream;
            internal void Invoke()
            {
                editor.MakeBooklet(sourceStream, destStream);
            }
        }
        /// <summary>
        /// Forwards to the path-based MakeBooklet with page size and two page arrays.
        /// </summary>
        private sealed class MakeBookletPathContext
        {
            public PdfFileEditor editor;
            public string sourcePath;
            public string destPath;
            public PageSize pageSize;
            public int[] firstPages;
            public int[] secondPages;
            internal void Invoke()
            {
                editor.MakeBooklet(sourcePath, destPath, pageSize, firstPages, secondPages);
            }
        }
        /// <summary>
        /// Forwards to the path-based MakeBooklet without a page size.
        /// </summary>
        private sealed class MakeBookletNamesContext
        {
            public PdfFileEditor editor;
            public string sourcePath;
            public string destPath;
            public int[] firstPages;
            public int[] secondPages;
            internal void Invoke()
            {
                editor.MakeBooklet(sourcePath, destPath, firstPages, secondPages);
            }
        }
        /// <summary>
        /// Forwards two streams, pages and parameters to the stream ResizeContents overload.
        /// </summary>
        private sealed class ResizeNamesContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public Stream destStream;
            public int[] pages;
            public ContentsResizeParameters resizeParameters;
            internal void Invoke()
            {
                editor.ResizeContents(sourceStream, destStream, pages, resizeParameters);
            }
        }
        /// <summary>
        /// Forwards four paths to Concatenate in the stored order.
        /// </summary>
        private sealed class ConcatenatePathsContext
        {
            public PdfFileEditor editor;
            public string sourcePath;
            public string secondPath;
            public string thirdPath;
            public string destPath;
            internal void Invoke()
            {
                editor.Concatenate(sourcePath, secondPath, thirdPath, destPath);
            }
        }
        /// <summary>
        /// Forwards to Concatenate with a path array and one destination path.
        /// </summary>
        private sealed class ConcatenateArrayContext
        {
            public PdfFileEditor editor;
            public string[] sourcePaths;
            public string destPath;
            internal void Invoke()
            {
                editor.Concatenate(sourcePaths, destPath);
            }
        }

        /// <summary>
        /// Forwards to SplitToEnd with a stream, page number and response.
        /// </summary>
        private sealed class SplitToEndContext
        {
            public PdfFileEditor editor;
            public Stream inputStream;
            public int pageNumber;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.SplitToEnd(inputStream, pageNumber, response);
            }
        }
        /// <summary>
        /// Forwards to Delete with a source stream, page array and destination stream.
        /// </summary>
        private sealed class DeleteContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public int[] pages;
            public Stream destStream;
            internal void Invoke()
            {
                editor.Delete(sourceStream, pages, destStream);
            }
        }
        /// <summary>
        /// Forwards to the path-based MakeNUp with rows, columns and page size.
        /// </summary>
        private sealed class MakeNUpPathContext
        {
            public PdfFileEditor editor;
            public string sourcePath;
            public string destPath;
            public int rows;
            public int columns;
            public PageSize pageSize;
            internal void Invoke()
            {
                editor.MakeNUp(sourcePath, destPath, rows, columns, pageSize);
            }
        }
        /// <summary>
        /// Forwards to MakeBooklet with a source stream, page size, two page arrays and a response.
        /// </summary>
        private sealed class MakeBookletFullContext
        {
            public PdfFileEditor editor;
            public Stream sourceStream;
            public PageSize pageSize;
            public int[] firstPages;
            public int[] secondPages;
            public System.Web.HttpResponse response;
            internal void Invoke()
            {
                editor.MakeBooklet(sourceStream, pageSize, firstPages, secondPages, response);
            }
        }
        private sealed partial class ContextHolder
        {
            /// <summary>
            /// Holds an owning editor, a stream, page indexes and an HTTP response as public
            /// fields.
            /// </summary>
            public PdfFileEditor Owner;
            public System.IO.Stream Stream;
            public int[] PageIndexes;
            public System.Web.HttpResponse Response;
        }
        /// <summary>
        /// Write-only stream that throws away every byte and only counts them, so after a document
        /// is written into it Position and Length give the number of bytes written.
        /// </summary>
        private sealed class CountingStream : Stream
        {
            private long position;
            public override void Write(byte[] buffer, int offset, int count)
            {
                // The buffer contents are ignored; only count is added.
                position += count;
            }
            public override int Read(byte[] buffer, int offset, int count)
            {
                // Reading is refused, matching CanRead returning false.
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }

            public override void Flush()
            {
            }

            /// <summary>
            /// Setting Position replaces the counter directly.
            /// </summary>
            public override long Position
            {
                set { position = value; }
                get { return position; }
            }

            /// <summary>
            /// Length is the current counter, so moving the position back with Seek lowers it too.
            /// </summary>
            public override long Length
            {
                get { return position; }
            }

            public override bool CanRead
            {
                get { return false; }
            }

            public override bool CanSeek
            {
                get { return false; }
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            /// <summary>
            /// Moves the counter with no bounds check; seeking from the end is refused because no
            /// end is kept apart from the counter.
            /// </summary>
            public override long Seek(long offset, SeekOrigin origin)
            {
                switch (origin)
                {
                    case SeekOrigin.Begin:
                        position = offset;
                        break;
                    case SeekOrigin.Current:
                        position += offset;
                        break;
                    case SeekOrigin.End:
                        throw new NotSupportedException();
                }
                return position;
            }
        }
        #endregion
    }

   
}
