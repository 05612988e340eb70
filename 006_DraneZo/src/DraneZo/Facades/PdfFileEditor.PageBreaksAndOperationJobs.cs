/*
 * Adds content resizing, page-break insertion and a set of argument-holder classes to
 * PdfFileEditor. ResizeContents wraps each chosen page's existing content in a form XObject and
 * draws it through a scale-and-translate matrix. It then grows the page box to hold the margins
 * and rescales the crop box and annotation rectangles with ScaleRectangle. AddPageBreak hands
 * source, destination and breaks to PageBreakInserter, which walks the source pages in order,
 * moves each page item onto destination pages and starts a fresh page when a queued break on the
 * current page is reached. Most remaining nested classes capture the arguments of one editor call
 * and replay it from Execute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class for PDF editing operations.
    /// </summary>
    public sealed partial class PdfFileEditor : IOwnerHolder
    {
        #region Public methods                        
        /// <summary>
        /// Resize contents of existing PDF document
        /// </summary>
        /// <param name="source">Document to resize</param>
        /// <param name="pages">Array of indexes of pages to resize</param>
        /// <param name="parameters">Parameters of resize</param>
        public void ResizeContents(Document source, int[] pages, ContentsResizeParameters parameters)
        {
            // EnterOperation, and the ExitOperation in finally, bracket the whole loop, so the
            // exit runs even when a page-number check throws midway; pages handled before the
            // throw stay modified.
            Document.EnterOperation();
            try
            {
                // The copier works over the source document's node container and is passed to
                // CreateXForm for every page.
                var settings = CreateConcatenationSettings(source.coreDocument.GetNodeContainer());
                // Size optimization is set again, here from the OptimizeSize property, after
                // CreateConcatenationSettings set it from the optimizeSize field.
                settings.SetOptimizeSize(OptimizeSize);

                // A null page array means every page, 1 through Count; page numbers are one-based
                // throughout.
                if (pages == null) pages = BuildPageRange(1, source.Pages.Count);
                foreach (var n in pages)
                {
                    // Each number is checked just before use, so an out-of-range entry throws
                    // ArgumentException only after earlier entries were resized. Duplicate numbers
                    // are not filtered and would wrap the same page again.
                    if (n < 1 || n > source.Pages.Count)
                        throw new System.ArgumentException(string.Empty + n + " out of page count " + source.Pages.Count);

                    var page = source.Pages[n];
                    // The page's current content is captured as a form and registered in the page
                    // resources, so the Do operator below can reference it by name.
                    var form = CreateXForm(page, source, settings);
                    page.Resources.Forms.Add(form);

                    var box = page.Rect;
                    // delta[0] holds three horizontal amounts and delta[1] three vertical ones;
                    // index 0 is the offset before the content and index 1 the content extent, and
                    // the loop sums all three into the new width pw and height ph.
                    var delta = parameters.getMargins(box.Width, box.Height);
                    double pw = 0, ph = 0;
                    for (var i = 0; i <= 2; i++)
                    {
                        pw += delta[0][i];
                        ph += delta[1][i];
                    }

                    // Example: a 600-wide page with delta[0] = {50, 500, 50} gives zoomx = 500/600
                    // ≈ 0.833 and dx = 50, so the old content is shrunk into a 500-unit band
                    // starting 50 units in.
                    double zoomx = delta[0][1] / box.Width;
                    double zoomy = delta[1][1] / box.Height;
                    double dx = delta[0][0];
                    double dy = delta[1][0];

                    // The six values are a, b, c, d, e, f of a PDF transform: scale plus
                    // translation only, with no rotation or skew.
                    var matrix = new Matrix(new double[] { zoomx, 0, 0, zoomy, dx, dy });
                    // The old operators are discarded; the page now only draws the saved form
                    // inside a GSave/GRestore pair, so the matrix does not apply to anything
                    // appended later.
                    page.Contents.Clear();
                    page.Contents.Add(new Operators.GSave());
                    page.Contents.Add(new Operators.ConcatenateMatrix(matrix));
                    page.Contents.Add(new Operators.Do(form.Name));
                    page.Contents.Add(new Operators.GRestore());

                    var oldmb = page.MediaBox;
                    // zoomx and zoomy are reused as the ratio of new size to the old page rect;
                    // the media box is scaled by that ratio and the larger result wins. In the
                    // example pw = 600 gives ratio 1, so a 600-wide media box keeps pw at 600.
                    zoomx = pw / box.Width;
                    zoomy = ph / box.Height;
                    pw = Math.Max(pw, oldmb.Width * zoomx);
                    ph = Math.Max(ph, oldmb.Height * zoomy);

                    // The new box keeps the media box's lower-left corner and extends pw by ph
                    // from it.
                    var paintBox = new Rectangle(oldmb.LowerLeftX, oldmb.LowerLeftY, oldmb.LowerLeftX + pw, oldmb.LowerLeftY + ph, true);
                    // ScaleRectangle needs the rect from before the assignment below, mapped
                    // relative to the old media box.
                    var oldRect = page.Rect;

                    page.Rect = paintBox;

                    // The crop box is only recomputed if the page has one; ChangeMediaBox
                    // additionally makes the media box a separate copy of that new crop box.
                    if (page.CropBox != null)
                    {
                        page.CropBox = ScaleRectangle(oldRect, oldmb, paintBox);

                        if (parameters.ChangeMediaBox && page.MediaBox != null)
                            page.MediaBox = (Rectangle)page.CropBox.Clone();
                    }

                    // Raw annotation dictionaries of the engine page have their Rect entries
                    // mapped from the old rect into paintBox.
                    if (page.EnginePage.GetAnnotations().GetItems() != null)
                        foreach (PdfObject Annot in page.EnginePage.GetAnnotations().GetItems())
                            ResizeAnnotation(Annot.GetDictionary(), box, paintBox);


                    // Annotation objects are then adjusted with the content matrix; those carrying
                    // the NoZoom flag are skipped here.
                    foreach (DraneZo.Annotations.Annotation Annot in page.Annotations)
                        if ((Annot.Flags & (DraneZo.Annotations.AnnotationFlags.NoZoom)) == 0)
                            Annot.ChangeAfterResize(matrix);
                }
            }
            finally
            {
                Document.ExitOperation();
            }
        }

        /// <summary>
        /// Rewrites an annotation's Rect array in place so it takes the same relative spot in
        /// paintBox as it had in oldBox. A null dictionary, or one without a Rect entry, is left
        /// untouched.
        /// </summary>
        private void ResizeAnnotation(INamedNodeCollection annotation, Rectangle oldBox, Rectangle paintBox)
        {
            if (annotation == null || !annotation.Contains("Rect")) return;
            // The four Rect numbers are read and written through the Cyan, Magenta, Yellow and
            // Black accessors, taken in that order as lower-left X, lower-left Y, upper-right X
            // and upper-right Y.
            var AnnotationRectDictionary = new CmykColor(annotation["Rect"].AsArray());
            var AnnotationRectangle = new Rectangle(AnnotationRectDictionary.Cyan(), AnnotationRectDictionary.Magenta(), AnnotationRectDictionary.Yellow(), AnnotationRectDictionary.Black(), true);
            var newAnnotationRect = ScaleRectangle(AnnotationRectangle, oldBox, paintBox);

            AnnotationRectDictionary.Cyan(newAnnotationRect.LowerLeftX);
            AnnotationRectDictionary.Magenta(newAnnotationRect.LowerLeftY);
            AnnotationRectDictionary.Yellow(newAnnotationRect.UpperRightX);
            AnnotationRectDictionary.Black(newAnnotationRect.UpperRightY);
        }

        /// <summary>
        /// Maps r0, given relative to r1, into r2: width and height are scaled by the r2/r1 ratios,
        /// and placement depends on which corner, if any, r0 shares with r1.
        /// </summary>
        private Rectangle ScaleRectangle(Rectangle r0, Rectangle r1, Rectangle r2)
        {
            // A rectangle matching r1 within 0.001 simply becomes r2.
            if (r0.NearEquals(r1, 0.001)) return r2;
            var wr0 = r0.Width * (r2.Width / r1.Width);
            var hr0 = r0.Height * (r2.Height / r1.Height);

            // Sharing r1's lower-left corner pins the result to r2's lower-left; sharing the
            // upper-right corner pins it to r2's upper-right.
            if (PdfUtilities.AreDoublesEqual(r0.LowerLeftX, r1.LowerLeftX) && PdfUtilities.AreDoublesEqual(r0.LowerLeftY, r1.LowerLeftY))
                return new Rectangle(r2.LowerLeftX, r2.LowerLeftY, r2.LowerLeftX + wr0, r2.LowerLeftY + hr0, true);
            if (PdfUtilities.AreDoublesEqual(r0.UpperRightX, r1.UpperRightX) && PdfUtilities.AreDoublesEqual(r0.UpperRightY, r1.UpperRightY))
                return new Rectangle(r2.UpperRightX - wr0, r2.UpperRightY - hr0, r2.UpperRightX, r2.UpperRightY, true);

            // Otherwise the centre is scaled per axis by the ratio of r2's centre to r1's.
            // Example: r1 = (0,0,600,800), r2 = (0,0,300,400), r0 = (100,100,200,200) gives size
            // 50 by 50, and centre (150,150) becomes (75,75), so the result is (50,50,100,100).
            var p1 = r1.Center();
            var p2 = r2.Center();
            var p0 = r0.Center();
            var p = new Point(p0.X * p2.X / p1.X, p0.Y * p2.Y / p1.Y);
            return new Rectangle(p.X - wr0/2, p.Y - hr0/2, p.X + wr0/2, p.Y + hr0/2, true);
        }
        
        /// <summary>
        /// Resize and reposition all page contents of given document
        /// </summary>
        /// <param name="source">PDF document to be modified</param>
        /// <param name="parameters">Resize parameters</param>
        public void ResizeContents(Document source, ContentsResizeParameters parameters)
        {
            // Delegates with the explicit range 1..Count, which the main overload would also build
            // for a null array.
            ResizeContents(source, BuildPageRange(1, source.Pages.Count), parameters);
        }
        
        /// <summary>
        /// Throws ArgumentException naming the number and the page count for anything outside
        /// 1..Count.
        /// </summary>
        void ValidatePageNumber(Document PdfDocument, Int32 PageNumber)
        {
            if ((PageNumber < 1) || (PageNumber > PdfDocument.Pages.Count))
                throw new System.ArgumentException("Page number \"" + PageNumber.ToString() + "\" is invalid for pdf document containing " + PdfDocument.Pages.Count.ToString() + " pages");
        }

        /// <summary>
        /// Copier settings for editing operations: copy every object, skip corrupted objects only
        /// when CorruptedFileAction asks to ignore them, and apply the optimizeSize field.
        /// </summary>
        private ObjectCopier CreateConcatenationSettings(INodeContainer source)
        {
            var settings = new ObjectCopier(source);
            settings.SetCopyAll(true);
            settings.SetIgnoreCorruptedObjects(CorruptedFileAction == ConcatenateCorruptedFileAction.ConcatenateIgnoringCorruptedObjects);
            settings.SetOptimizeSize(optimizeSize);
            return settings;
        }
        
        /// <summary>
        /// Add page break to any position on the page(s)
        /// </summary>
        /// <param name="src">Source document</param>
        /// <param name="dest">Destination document</param>
        /// <param name="pageBreaks">Page breaks</param>
        public void AddPageBreak(Document src, Document dest, PageBreak[] pageBreaks)
        {
            // All work is done by a single-use inserter; dest receives every resulting page.
            var applicator = new PageBreakInserter(src, dest, pageBreaks);
            applicator.Run();
        }

        /// <summary>
        /// Add page break to any position on the page(s)
        /// </summary>
        /// <param name="src">Source file name</param>
        /// <param name="dest">Destination file name</param>
        /// <param name="pageBreaks">Page breaks</param>
        public void AddPageBreak(string src, string dest, PageBreak[] pageBreaks)
        {
            // dest starts as an empty document and is saved to the given path only after all
            // breaks are applied.
            var srcDoc = new Document(src);
            var destDoc = new Document();
            AddPageBreak(srcDoc, destDoc, pageBreaks);
            destDoc.Save(dest);
        }
        
        /// <summary>
        /// Add page break to any position on the page(s)
        /// </summary>
        /// <param name="src">Source document stream</param>
        /// <param name="dest">Destination document stream</param>
        /// <param name="pageBreaks">Page breaks</param>
        public void AddPageBreak(Stream src, Stream dest, PageBreak[] pageBreaks)
        {
            // Same flow as the path overload, reading from and saving to streams.
            var srcDoc = new Document(src);
            var destDoc = new Document();
            AddPageBreak(srcDoc, destDoc, pageBreaks);
            destDoc.Save(dest);
        }

        /// <summary>
        /// Splits a flowing run of source pages at break positions. Vertical places are tracked as
        /// distances down from the top of the first source page; _offset is the combined height of
        /// the source pages already passed.
        /// </summary>
        sealed class PageBreakInserter
        {
            private readonly Document _srcDoc;
            private readonly Document _destDoc;
            private double _offset;
            /// <summary>
            /// Distance from the top of the flow to the bottom of the item being placed.
            /// </summary>
            private double _annotOffset;
            /// <summary>
            /// Flow position of the top of the current destination page.
            /// </summary>
            private double _pageOffset;
            private int _currentPageNumber;
            /// <summary>
            /// Breaks sorted by PageBreakComparer; each is dequeued once it fires.
            /// </summary>
            private Queue<PageBreak> _breaks;
            /// <summary>
            /// Source page being copied; new destination pages inherit its boxes and rotation.
            /// </summary>
            private Page _currPage;
            private Page _destPage;

            public PageBreakInserter(Document src, Document dest, PageBreak[] breaks)
            {
                _srcDoc = src;
                _destDoc = dest;
                InitializeBreaks(breaks);
            }

            /// <summary>
            /// Adds a destination page with the current source page's media, crop and trim boxes
            /// and rotation, and records offset as the flow position of its top.
            /// </summary>
            private void StartNewPage(double offset)
            {
                _destPage = _destDoc.Pages.Add();
                _destPage.MediaBox = _currPage.MediaBox;
                _destPage.CropBox = _currPage.CropBox;
                _destPage.TrimBox = _currPage.TrimBox;
                _destPage.Rotate = _currPage.Rotate;
                _pageOffset = offset;
            }

            /// <summary>
            /// Consumes at most one break per call, and only if the head of the queue belongs to
            /// the current source page. With an item, the break fires when its Position is above
            /// the item's bottom, and the cut is raised to the item's top so the item moves whole.
            /// With null it fires at the source page's bottom edge.
            /// </summary>
            private void ApplyPendingBreak(PageItem a)
            {
                if (_breaks.Count == 0)
                    return;

                var currBreak = _breaks.Peek();
                if (currBreak.PageNumber == _currentPageNumber)
                {
                    if (a != null)
                    {
                        if (currBreak.Position > a.GetBox().LowerLeftY)
                        {
                            var pos = currBreak.Position;
                            if (pos < a.GetBox().UpperRightY) pos = a.GetBox().UpperRightY;
                            // Converts the cut height into flow distance from the top. Example:
                            // height 800, Position 500 and an item spanning 450 to 520 on the
                            // first page give pos 520 and a new page starting at 280.
                            StartNewPage(_currPage.Rect.Height - pos + _offset);
                            _breaks.Dequeue();
                        }
                    }
                    else
                    {
                        StartNewPage(_currPage.Rect.Height + _offset);
                        _breaks.Dequeue();
                    }
                }
            }

            /// <summary>
            /// The break queue is consumed, so one inserter serves one run. Pages reached after all
            /// breaks are used are added unchanged; earlier ones are rebuilt item by item on fresh
            /// destination pages.
            /// </summary>
            public void Run()
            {
                _currentPageNumber = 0;
                _offset = 0.0f;
                foreach (Page pageInSrc in _srcDoc.Pages)
                {
                    _currentPageNumber++;

                    // Adds the previous page's height, so _offset is the flow position of the
                    // current page's top.
                    if (_currPage != null)
                        _offset += _currPage.Rect.Height;

                    _currPage = pageInSrc;
                    if (_breaks.Count == 0)
                        _destDoc.Pages.Add(_currPage);
                    else
                    {
                        //print current page into new dest page
                        StartNewPage(_offset);

                        // Items are sorted by their own comparison before placement, which fixes
                        // the order in which breaks are tested against them.
                        var collector = new PageItemCollector(_currPage);
                        var anns = new List<PageItem>();
                        foreach (PageItem ann in collector.GetItems()) anns.Add(ann);
                        anns.Sort();
                        foreach (var ann in anns)
                        {
                            ApplyPendingBreak(ann);
                            // Continuing the example: item bottom 450 gives _annotOffset 350, and
                            // with _pageOffset 280 and an 800-high destination page, dy = 800 - 70
                            // = 730.
                            _annotOffset = _offset + (_currPage.Rect.Height - ann.GetBox().LowerLeftY);
                            var dy = _destPage.Rect.Height - (_annotOffset - _pageOffset);
                            ann.SetPage(_destPage);
                            ann.SetPosition(dy);
                        }

                        // A break for this page that no item triggered is consumed at the page's
                        // bottom.
                        ApplyPendingBreak(null);
                        // The collector is asked for its items again, and each gets ReturnToPage
                        // after its destination position was set.
                        foreach (PageItem ann in collector.GetItems())
                            ann.ReturnToPage();
                    }
                }

                // Rendering waits until all pages are built and covers every destination page,
                // including those added unchanged.
                foreach (Page page in _destDoc.Pages)
                    page.GetItemRenderer().Render();

            }

            /// <summary>
            /// The caller's array is copied before sorting, so its order is left alone; a null
            /// array throws in the foreach.
            /// </summary>
            private void InitializeBreaks(PageBreak[] breaks)
            {
                var temp = new List<PageBreak>();
                foreach (var item in breaks)
                    temp.Add(item);
                temp.Sort(new PageBreakComparer());
                _breaks = new Queue<PageBreak>(temp);
            }
            
        }

        /// <summary>
        /// Holds the arguments of a MakeBooklet call with explicit left and right page lists,
        /// replayed from Execute with Response as the target.
        /// </summary>
        private sealed class BookletFileState
        {
            public PdfFileEditor Editor;
            public string InputPath;
            public PageSize PageSize;
            public int[] LeftPages;
            public int[] RightPages;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.MakeBooklet(InputPath, PageSize, LeftPages, RightPages, Response);
            }
        }

        private sealed class SplitFromFirstStreamState
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public int Location;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.SplitFromFirst(InputStream, Location, Response);
            }
        }

        /// <summary>
        /// Like the other job classes here, it only bundles the arguments of one Editor call and
        /// forwards them unchanged from Execute.
        /// </summary>
        private sealed class ConcatenateStreamsJob
        {
            public PdfFileEditor Editor;
            public Stream[] InputStreams;
            public Stream OutputStream;

            internal void Execute()
            {
                Editor.Concatenate(InputStreams, OutputStream);
            }
        }

        private sealed class ConcatenatePathsJob
        {
            public PdfFileEditor Editor;
            public string[] InputPaths;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.Concatenate(InputPaths, Response);
            }
        }

        /// <summary>
        /// Per-source bookkeeping for merging one document: its node container, its index, an
        /// XfaMerger, name counters, the copy context, destination entries and the names already
        /// visited.
        /// </summary>
        private sealed class MergeState
        {
            internal INodeContainer Source;
            internal int Index;
            internal XfaMerger Merger;
            internal Dictionary<string, int> NameCounts;
            internal CopyContext Context;
            internal ResourceMap<string, DestinationEntry> Destinations;
            internal HashSet<string> VisitedNames;
            internal DraneZo.Forms.FormType? DocumentFormType;

            public MergeState(Document document, int index, CopyContext context)
            {
                Source = document.coreDocument.GetNodeContainer();
                Index = index;
                Merger = new XfaMerger(document);
                NameCounts = new Dictionary<string, int>();
                Context = context;
                Destinations = new ResourceMap<string, DestinationEntry>();
                VisitedNames = new HashSet<string>();
                // A document without pages records no form type; otherwise its Form.Type is
                // stored.
                if (document.Pages.Count == 0)
                    DocumentFormType = null;
                else
                    DocumentFormType = document.Form.Type;
            }

            /// <summary>
            /// Drops the source, merger, name counts and context and empties Destinations;
            /// VisitedNames, Index and DocumentFormType stay set.
            /// </summary>
            internal void Release()
            {
                Source = null;
                Merger = null;
                NameCounts = null;
                Context = null;
                if (Destinations != null)
                    Destinations.Clear();
            }
        }

        private sealed class ConcatenateDocumentsJob
        {
            public PdfFileEditor Editor;
            public Document[] InputDocuments;
            public Document OutputDocument;

            internal void Execute()
            {
                Editor.Concatenate(InputDocuments, OutputDocument);
            }
        }

        /// <summary>
        /// Count is passed as the location argument of SplitFromFirst.
        /// </summary>
        private sealed class SplitStreamJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public int Count;
            public Stream OutputStream;

            internal void Execute()
            {
                Editor.SplitFromFirst(InputStream, Count, OutputStream);
            }
        }

        /// <summary>
        /// Start and End are passed through as the page range for Append.
        /// </summary>
        private sealed class AppendStreamJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public Stream[] PortStreams;
            public int Start;
            public int End;
            public Stream OutputStream;

            internal void Execute()
            {
                Editor.Append(InputStream, PortStreams, Start, End, OutputStream);
            }
        }

        private sealed class MakeNUpStreamJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public Stream OutputStream;
            public int Columns;
            public int Rows;

            internal void Execute()
            {
                Editor.MakeNUp(InputStream, OutputStream, Columns, Rows);
            }
        }

        /// <summary>
        /// Pairs two flow nodes with an IsResolved flag; the getters and setters only store and
        /// return the nodes.
        /// </summary>
        private sealed class DestinationEntry
        {
            private IFlowNode first;
            private IFlowNode Second;
            public bool IsResolved;

            public DestinationEntry(IFlowNode firstNode, IFlowNode secondNode)
            {
                SetFirst(firstNode);
                SetSecond(secondNode);
            }

            public IFlowNode GetFirst()
            {
                return first;
            }

            public void SetFirst(IFlowNode value)
            {
                first = value;
            }

            public IFlowNode GetSecond()
            {
                return Second;
            }

            public void SetSecond(IFlowNode value)
            {
                Second = value;
            }
        }

        private sealed class InsertStreamJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public int Index;
            public Stream PortStream;
            public int[] Pages;
            public Stream OutputStream;

            internal void Execute()
            {
                Editor.Insert(InputStream, Index, PortStream, Pages, OutputStream);
            }
        }

        private sealed class DeletePagesJob
        {
            public PdfFileEditor Editor;
            public string InputPath;
            public int[] Pages;
            public string OutputPath;

            internal void Execute()
            {
                Editor.Delete(InputPath, Pages, OutputPath);
            }
        }

        private sealed class InsertPathJob
        {
            public PdfFileEditor Editor;
            public string InputPath;
            public int Index;
            public string InsertPath;
            public int[] Pages;
            public string OutputPath;

            internal void Execute()
            {
                Editor.Insert(InputPath, Index, InsertPath, Pages, OutputPath);
            }
        }

        private sealed class AppendPathJob
        {
            public PdfFileEditor Editor;
            public string InputPath;
            public string[] PortFiles;
            public int Start;
            public int End;
            public string OutputPath;

            internal void Execute()
            {
                Editor.Append(InputPath, PortFiles, Start, End, OutputPath);
            }
        }

        private sealed class ResizeStreamJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public Stream OutputStream;
            public int[] Pages;
            public ContentsResizeParameters Parameters;

            internal void Execute()
            {
                Editor.ResizeContents(InputStream, OutputStream, Pages, Parameters);
            }
        }

        private sealed class BookletFileSizeState
        {
            public PdfFileEditor Editor;
            public string InputPath;
            public PageSize PageSize;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.MakeBooklet(InputPath, PageSize, Response);
            }
        }

        private sealed class ConcatenateStreamsResponseJob
        {
            public PdfFileEditor Editor;
            public Stream[] InputStreams;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.Concatenate(InputStreams, Response);
            }
        }

        private sealed class MakeNUpPathJob
        {
            public PdfFileEditor Editor;
            public string InputPath;
            public string OutputPath;
            public int Columns;
            public int Rows;

            internal void Execute()
            {
                Editor.MakeNUp(InputPath, OutputPath, Columns, Rows);
            }
        }

        private sealed class MakeNUpPathsJob
        {
            public PdfFileEditor Editor;
            public string[] InputPaths;
            public string OutputPath;
            public bool IsSidewise;

            internal void Execute()
            {
                Editor.MakeNUp(InputPaths, OutputPath, IsSidewise);
            }
        }

        private sealed class ResizeStreamResponseJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public int[] Pages;
            public ContentsResizeParameters Parameters;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.ResizeContents(InputStream, Pages, Parameters, Response);
            }
        }

        private sealed class ExtractStreamJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public int[] Pages;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.Extract(InputStream, Pages, Response);
            }
        }

        private sealed class InsertStreamPagesJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public int Location;
            public Stream PortStream;
            public int[] Pages;
            public HttpResponse Response;

            internal void Execute()
            {
                Editor.Insert(InputStream, Location, PortStream, Pages, Response);
            }
        }

        private sealed partial class BookletResponseJob
        {
            public PdfFileEditor Editor;
            public Stream InputStream;
            public PageSize Layout;
            public HttpResponse Response;
        }
        #endregion
    }
}
