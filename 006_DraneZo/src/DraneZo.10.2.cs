/*
 * Groups several internal helpers, which share only the StringTable5 lookups.
 * StyleAwarePageRenderer wraps string content in a StringContentSource and renders it through a
 * per-kind context. DocumentProcessor merges page resources for the pages named by style loaders.
 * ConcurrentRunner drains a shared page queue with at most one drain active at a time.
 * RuleResolver resolves a name to a value, and StyleRuleFilter rewrites element styles from
 * computed CSS values. ValueComparer3, DefaultNameProvider6 and CharacterMap3 each stand alone: a
 * three-key comparison, a fixed name, and a big-endian glyph table reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

    /// <summary>
    /// Renders content sources, fonts, images and shapes of a document.
    /// </summary>
    internal sealed class StyleAwarePageRenderer : IFieldFactory2
    {
        /// <summary>
        /// Each string overload wraps a SourceDocument in a new DocumentWrapper and the text in a
        /// StringContentSource, then delegates to the IStreamProvider2 overload of the same kind,
        /// so all rendering funnels into RenderCore.
        /// </summary>
        public RenderOutcome Render(SourceDocument document, ContentSource source, string content)
        {
            return Render(new DocumentWrapper(document), source, (IStreamProvider2)new StringContentSource(content));
        }

        public RenderOutcome Render(DocumentWrapper document, ContentSource source, string content)
        {
            return Render(document, source, (IStreamProvider2)new StringContentSource(content));
        }

        /// <summary>
        /// The context lives only for this call; the using block disposes it even when RenderCore
        /// throws.
        /// </summary>
        public RenderOutcome Render(DocumentWrapper document, ContentSource source, IStreamProvider2 provider)
        {
            using (var context = new PageContext3((ContentContext)source, provider))
            {
                return RenderCore(document, context);
            }
        }

        public RenderOutcome Render(SourceDocument document, FontSource4 font, string content)
        {
            return Render(new DocumentWrapper(document), font, (IStreamProvider2)new StringContentSource(content));
        }

        public RenderOutcome Render(DocumentWrapper document, FontSource4 font, string content)
        {
            return Render(document, font, (IStreamProvider2)new StringContentSource(content));
        }

        public RenderOutcome Render(DocumentWrapper document, FontSource4 font, IStreamProvider2 provider)
        {
            using (var context = new FontContext2((FontHost)font, provider))
            {
                return RenderCore(document, context);
            }
        }

        public RenderOutcome Render(SourceDocument document, ImageContent image, string content)
        {
            return Render(new DocumentWrapper(document), image, (IStreamProvider2)new StringContentSource(content));
        }

        public RenderOutcome Render(DocumentWrapper document, ImageContent image, string content)
        {
            return Render(document, image, (IStreamProvider2)new StringContentSource(content));
        }

        /// <summary>
        /// The scope is opened before the context and closed after it, because nested usings
        /// dispose in reverse order, so the context is torn down while ScopeKind2.Image is still
        /// active.
        /// </summary>
        public RenderOutcome Render(DocumentWrapper document, ImageContent image, IStreamProvider2 provider)
        {
            using (new ScopeHolder(ScopeKind2.Image))
            using (var context = new ImageContext((ImageHandle)image, provider))
            {
                return RenderCore(document, context);
            }
        }

        public RenderOutcome Render(SourceDocument document, ShapeContent shape, string content)
        {
            return Render(new DocumentWrapper(document), shape, (IStreamProvider2)new StringContentSource(content));
        }

        public RenderOutcome Render(DocumentWrapper document, ShapeContent shape, string content)
        {
            return Render(document, shape, (IStreamProvider2)new StringContentSource(content));
        }

        public RenderOutcome Render(DocumentWrapper document, ShapeContent shape, IStreamProvider2 provider)
        {
            // Same nesting as the image overload, with ScopeKind2.Shape held open around the
            // context's whole lifetime.
            using (new ScopeHolder(ScopeKind2.Shape))
            using (var context = new ImagingTypes((RequestHandler)shape, provider))
            {
                return RenderCore(document, context);
            }
        }

        /// <summary>
        /// The writer is disposed before the dfob check, so rendering output is finished before the
        /// document's dfnz object may be disposed. The result is Completed2 on every normal return;
        /// exceptions from the writer propagate unchanged.
        /// </summary>
        private RenderOutcome RenderCore(DocumentWrapper document, IRenderContext context)
        {
            using (var writer = new RenderWriter())
            {
                writer.Render(context, document.dfnz());
            }

            if (document.dfob())
            {
                document.dfnz().Dispose();
            }

            return RenderOutcome.Completed2;
        }
    }

    /// <summary>
    /// Processes style loaders against the pages of a document.
    /// </summary>
    internal sealed class DocumentProcessor<T0> : IConsumer<T0> where T0 : IDualStream
    {
        /// <summary>
        /// Set once by the constructor and handed to every PageResourceProcessor that ProcessItems
        /// creates.
        /// </summary>
        private DraneZo.Document document;

        public DocumentProcessor(DraneZo.Document document)
        {
            this.document = document;
        }

        public void ProcessItems(T0[] items)
        {
            // The cast goes through object, so it succeeds only when the array's runtime element
            // type converts to IStyleLoadAlt; otherwise the call does nothing.
            var loaders = (object)items as IStyleLoadAlt[];
            if (loaders != null)
            {
                // Execute ignores its dictionary argument, so null is passed.
                new PageResourceProcessor(this.document, loaders).Execute(null);
            }
        }

        /// <summary>
        /// Merges page resources for the pages used by the loaders.
        /// </summary>
        internal sealed class PageResourceProcessor : uth
        {
            private readonly IStyleLoadAlt[] loaders;

            public PageResourceProcessor(DraneZo.Document document, IStyleLoadAlt[] loaders) : base(document, null, null)
            {
                this.loaders = loaders;
            }

            /// <summary>
            /// Page resources are merged first; only then is each loader's input handed to its
            /// style as an IFlowNode. The page map returned by BuildPageMap is not used here.
            /// </summary>
            public override void Execute(Dictionary<int, ITextRenderingState> states)
            {
                BuildPageMap();
                foreach (var loader in loaders)
                {
                    ITextRenderingState state = loader.GetInput();
                    state.GetStyle().__nbb0984296ffc6276535f614c((IFlowNode)state);
                }
            }

            protected Dictionary<int, List<int>> BuildPageMap()
            {
                // Binds the inherited fjst method as the callback that MapResources runs for each
                // page.
                return MapResources(new uth.utj(fjst));
            }

            /// <summary>
            /// Runs in two passes: the first groups loader input depths by page number, and the
            /// second visits each collected page once.
            /// </summary>
            protected Dictionary<int, List<int>> MapResources(uth.utj callback)
            {
                var pageMap = new Dictionary<int, List<int>>();
                foreach (var loader in loaders)
                {
                    // A page named by several loaders gets one depth per listing. For example,
                    // loader A with pages {1,2} and depth 3, plus loader B with page {2} and depth
                    // 5, gives {1:[3], 2:[3,5]}.
                    foreach (int pageNumber in loader.__n06b2750163aa7e3f2f348a8f())
                    {
                        if (!pageMap.ContainsKey(pageNumber))
                        {
                            pageMap.Add(pageNumber, new List<int>());
                        }

                        pageMap[pageNumber].Add(loader.GetInput().GetDepth());
                    }
                }

                foreach (int pageNumber in pageMap.Keys)
                {
                    DraneZo.Page page = fjsl.Pages.hihi(pageNumber);
                    // Content updates stay suppressed and hdrm stays paired with hdrn across the
                    // resource rewrite and the callback; the finally block restores both even if
                    // either throws.
                    page.Contents.SuppressUpdate();
                    DraneZo.Document.hdrm();
                    try
                    {
                        // Resources are replaced only when hitr reports true. The optimized object
                        // is wrapped by PdfObjectFactory.fpxr and stored in hidf's named
                        // collection under a fixed table key, and hifl is then called.
                        if (page.Resources.hitr())
                        {
                            INamedNodeCollection resources = page.hidf.__n60ce7a6f460d0f6727ed136b();
                            PdfObject optimized = fjsl.GetResourceOptimizer().fazb((PdfObject)page.Resources.hitf(), true);
                            resources.Set(StringTable5.Lookup(-845047438), (PdfObject)PdfObjectFactory.fpxr((INodeContainer)page.hidf, page.hidf.GetStyle().__nef2440aa2bac8786f18bb920(), 0, optimized));
                            page.hifl();
                        }

                        callback.Invoke(page, pageMap[pageNumber]);
                    }
                    finally
                    {
                        page.Contents.ResumeUpdate();
                        DraneZo.Document.hdrn();
                    }

                    // Memory is freed after updates resume. If the callback threw, this is skipped
                    // for the failing page and for all remaining pages.
                    page.FreeMemory();
                    if (page.hide != null)
                    {
                        page.hide.FreeMemory();
                    }
                }

                return pageMap;
            }
        }
    }

    /// <summary>
    /// Compares elements by their vertical and horizontal position and section index.
    /// </summary>
    internal sealed class ValueComparer3 : ComparerBase
    {
        public static ValueComparer3 Instance;

        public override double Compare(double x, object x1, double y, object y1)
        {
            // On each side, the object argument is used unless it equals ValueConverter2.cpzb, in
            // which case the boxed double is compared instead.
            object second = y1 == ValueConverter2.cpzb ? (object)y : y1;
            object first = x1 == ValueConverter2.cpzb ? (object)x : x1;
            // The first key sorts ascending, so a smaller value comes first.
            if (ValueConverter2.cpzd(first, StringTable5.Lookup(-844174610), 847852583, true) < ValueConverter2.cpzd(second, StringTable5.Lookup(-844174610), 847852583, true))
            {
                return -1D;
            }

            if (ValueConverter2.cpzd(first, StringTable5.Lookup(-844174610), 847852583, true) > ValueConverter2.cpzd(second, StringTable5.Lookup(-844174610), 847852583, true))
            {
                return 1D;
            }

            // The second and third keys sort descending, and the third is truncated to int before
            // comparing. For example, with equal first keys and second keys 10 against 4, the
            // result is -1.
            if (ValueConverter2.cpzd(first, StringTable5.Lookup(-844186389), 4202101, true) > ValueConverter2.cpzd(second, StringTable5.Lookup(-844186389), 4202101, true))
            {
                return -1D;
            }

            if (ValueConverter2.cpzd(first, StringTable5.Lookup(-844186389), 4202101, true) < ValueConverter2.cpzd(second, StringTable5.Lookup(-844186389), 4202101, true))
            {
                return 1D;
            }

            if ((int)ValueConverter2.cpzd(first, StringTable5.Lookup(-844751518), 1041537810, true) > (int)ValueConverter2.cpzd(second, StringTable5.Lookup(-844751518), 1041537810, true))
            {
                return -1D;
            }

            if ((int)ValueConverter2.cpzd(first, StringTable5.Lookup(-844751518), 1041537810, true) < (int)ValueConverter2.cpzd(second, StringTable5.Lookup(-844751518), 1041537810, true))
            {
                return 1D;
            }

            // Zero only when all three keys tie.
            return 0D;
        }
    }

    /// <summary>
    /// Returns the same table string on every GetName call.
    /// </summary>
    internal sealed class DefaultNameProvider6 : FormatSet
    {
        /// <summary>
        /// Gets name.
        /// </summary>
        /// <returns>Name string.</returns>
        public override string GetName()
        {
            return StringTable5.Lookup(-844767623);
        }
    }

    /// <summary>
    /// Runs page export from a shared queue with a limited number of concurrent runs.
    /// </summary>
    internal sealed class ConcurrentRunner : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>, IDisposable
    {
        /// <summary>
        /// Created once by the constructor and used by every Dispatch and Reset call, then disposed
        /// by Dispose.
        /// </summary>
        private readonly ReportPageRenderer renderer;

        private readonly BatchDispatcher dispatcher;

        private bool disposed;

        /// <summary>
        /// Must be assigned through SetStore before Reset runs, because Reset reads entries from it
        /// without a null check.
        /// </summary>
        private IndexedPageQueue<ResizableBox> store;

        /// <summary>
        /// Must be assigned through SetCache before Reset. It receives a drain failure through fvij
        /// and an end-of-drain call to fvip.
        /// </summary>
        private IFrameSink<ResizableBox> cache;

        /// <summary>
        /// Volatile so that TryEnter's unlocked fast check sees recent values; every change is made
        /// under syncRoot.
        /// </summary>
        private volatile int activeCount;

        private readonly object syncRoot = new object();

        public ConcurrentRunner(string path, BaseElement element, IStreamTextCodec codec, IRecursiveVisitor visitor, int mode = 1, bool flag = false)
        {
            // A null codec falls back to a FileStorage over the same path. The result of
            // CreateWriter must be a ReportPageRenderer, or the cast throws InvalidCastException.
            this.renderer = (ReportPageRenderer)(object)HtmlDocumentWriter.CreateWriter(element, path, element.bqdj(), codec ?? new FileStorage(path), visitor, flag);
            var options = new ExportOptions2();
            // When bqdy is true, dkmw receives False, and dknn below can only be true when both
            // bqdy and bqfd are false.
            options.dkmw(element.bqdy() ? BooleanFlag.False : BooleanFlag.True);
            options.dknl(true);
            options.dkoj(element.bqfb());
            options.dknv(OutputMode.Html);
            options.dknz(element.bqdl());
            options.dkod(element.bqdn());
            options.dkon(element.bqek());
            options.dkof(element.bqev());
            options.dknp(element.bqei());
            options.dkob(element.bqet());
            options.dkor(element.bqfd());
            options.dkot(element.bqfn());
            options.dknn(!element.bqdy() && !element.bqfd());
            options.dkol(element.bqem().cnhm());
            options.dkov(element.bqfh());
            this.dispatcher = new BatchDispatcher(options);
            // The mode is applied only when bqec holds and bqff is null or empty; in every other
            // case OnLayerBegun is called instead.
            if (element.bqec() && (element.bqff() == null || element.bqff().Count == 0))
            {
                this.renderer.SetMode(mode);
            }
            else
            {
                this.renderer.OnLayerBegun();
            }

            this.renderer.Index(element.bqfh());
        }

        /// <summary>
        /// Processes one box directly, without TryEnter, so it is not counted in activeCount and
        /// can run beside a Reset drain.
        /// </summary>
        public void Dispatch(ResizableBox box)
        {
            this.dispatcher.ProcessSingle(box, this.renderer);
        }

        public IndexedPageQueue<ResizableBox> GetStore()
        {
            return this.store;
        }

        public void SetStore(IndexedPageQueue<ResizableBox> value)
        {
            this.store = value;
        }

        public IFrameSink<ResizableBox> GetCache()
        {
            return this.cache;
        }

        public void SetCache(IFrameSink<ResizableBox> value)
        {
            this.cache = value;
        }

        /// <summary>
        /// This fixed value is the limit TryEnter checks, which allows one active drain.
        /// </summary>
        public int GetCount()
        {
            return 1;
        }

        /// <summary>
        /// The count is not stored; it is forwarded to the dispatcher, and GetCount keeps returning
        /// 1.
        /// </summary>
        public void SetCount(int count)
        {
            this.dispatcher.RegisterThread(count);
        }

        public void Reset()
        {
            // Refused while another drain is active; the caller returns at once without touching
            // the store or the cache.
            if (!TryEnter())
            {
                TraceLog.Write(StringTable5.Lookup(-844750478), (object)this);
                return;
            }

            try
            {
                try
                {
                    TraceLog.Write(StringTable5.Lookup(-844750591), (object)this);
                    KeyValuePair<int, ResizableBox> entry;
                    // The drain ends when the store returns key -1 or a null value.
                    while ((entry = this.store.__n0477f58692bb191d562d8d71()).Key != -1 && entry.Value != null)
                    {
                        this.dispatcher.ProcessSingle(entry.Value, this.renderer);
                        TraceLog.Write(string.Format(StringTable5.Lookup(-844750573), (object)entry.Key), (object)this);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is handed to the cache and not rethrown. Entries not yet taken
                    // remain in the store.
                    this.cache.fvij(ex);
                }
            }
            finally
            {
                // Runs after a full drain and after a failure alike, so the slot taken in TryEnter
                // is always given back and a later Reset can enter.
                this.renderer.FlushRendering();
                this.dispatcher.ReleaseThreadContext();
                this.cache.fvip();
                lock (this.syncRoot)
                {
                    this.activeCount--;
                }

                TraceLog.Write(StringTable5.Lookup(-844750478), (object)this);
            }
        }

        private bool TryEnter()
        {
            // With GetCount returning 1, entry is granted while activeCount is 0 and refused
            // once it reaches 1. This unlocked check is a fast rejection; the decision is repeated
            // under the lock.
            if (this.activeCount >= GetCount())
            {
                return false;
            }

            // Monitor entry can throw ThreadInterruptedException while the thread waits; that
            // interrupt is swallowed and the attempt is repeated.
            while (true)
            {
                try
                {
                    lock (this.syncRoot)
                    {
                        if (this.activeCount >= GetCount())
                        {
                            return false;
                        }

                        this.activeCount++;
                        return true;
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }

        public void Dispose()
        {
            // Repeated calls return early. The flag is set only after every step succeeds, so a
            // call that threw is redone in full next time.
            if (this.disposed)
            {
                return;
            }

            this.renderer.__n2f0d4051e7efebab999f3a15();
            this.renderer.Dispose();
            this.dispatcher.ReleaseThreadContext();
            this.disposed = true;
        }
    }

    internal sealed class RuleResolver : ResourceBase
    {
        /// <summary>
        /// Holds the list of names that Resolve searches.
        /// </summary>
        private string knownNames = StringTable5.Lookup(-844882876);

        /// <summary>
        /// Stores the name and action in inherited fields, and starts ancp as the fallback value
        /// that Resolve begins from.
        /// </summary>
        public RuleResolver(string name, ActionBase3 action)
        {
            ancq = name;
            anco = action;
            anct = true;
            ancp = StringTable5.Lookup(-844882902);
        }

        public override void Apply(ActionBase3 action)
        {
        }

        /// <summary>
        /// ancr starts as the fallback. It becomes the name itself when StreamCopier.bequ accepts
        /// knownNames together with the name wrapped on both sides by the same table string. One
        /// specific name is checked last and overrides both with a style value read from the
        /// action's bnfe.
        /// </summary>
        public override void Resolve()
        {
            ancr = ancp;
            if (StreamCopier.bequ(this.knownNames, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
            {
                ancr = ancq;
            }

            if (ancq.Equals(StringTable5.Lookup(-844740205)))
            {
                ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844702014));
            }
        }
    }

    /// <summary>
    /// Represents rewriter, that adjusts margin styles of elements.
    /// </summary>
    internal sealed class StyleRuleFilter : ElementRewriteBase
    {
        /// <summary>
        /// Incremented by ApplyStyles and decremented by Leave for elements whose fgrg test passes
        /// on a fixed table string. While it is above zero, nested elements are left unchanged.
        /// </summary>
        private int skipDepth;

        private bool filteringEnabled;

        private bool keepWhitespace;

        private bool dropEmptyNodes;

        /// <summary>
        /// Defaults: the first and second rewrites are on, and the Split check is off.
        /// </summary>
        public StyleRuleFilter()
        {
            SetFilteringEnabled(true);
            SetKeepWhitespace(true);
            SetDropEmptyNodes(false);
        }

        /// <summary>
        /// Only elements whose LocalName equals one of these seven strings are rewritten;
        /// Enumerable.Contains uses ordinal, case-sensitive string equality.
        /// </summary>
        private static string[] elementNames = new string[] { StringTable5.Lookup(-844863555), StringTable5.Lookup(-844991426), StringTable5.Lookup(-844749298), StringTable5.Lookup(-844994159), StringTable5.Lookup(-844942560), StringTable5.Lookup(-844942542), StringTable5.Lookup(-844991376) };

        internal bool IsFilteringEnabled()
        {
            return filteringEnabled;
        }

        internal void SetFilteringEnabled(bool value)
        {
            filteringEnabled = value;
        }

        internal bool IsKeepWhitespace()
        {
            return keepWhitespace;
        }

        internal void SetKeepWhitespace(bool value)
        {
            keepWhitespace = value;
        }

        internal bool IsDropEmptyNodes()
        {
            return dropEmptyNodes;
        }

        internal void SetDropEmptyNodes(bool value)
        {
            dropEmptyNodes = value;
        }

        /// <summary>
        /// Invoked for each element.
        /// </summary>
        /// <param name="node">Node.</param>
        public override RewriteResult ApplyStyles(Node3 node)
        {
            var element = (object)node as Element6;
            if (element == null)
            {
                return RewriteResult.None;
            }

            if (element.fgrg(StringTable5.Lookup(-844728622)))
            {
                skipDepth++;
                return RewriteResult.None;
            }

            // The marking element itself was handled above, so this excludes its descendants and
            // unlisted elements.
            if (skipDepth > 0 || !Enumerable.Contains<string>(elementNames, node.LocalName))
            {
                return RewriteResult.None;
            }

            var provider = (IComputedStyleProvider)(object)element.OwnerDocument.Context.Window;
            ICssStyleDeclaration style = provider.__n284e8decb7265d19e9efcd8f(element);
            CssValue margin = style.GetPropertyCssValue(StringTable5.Lookup(-844994138));
            var firstValue = (object)style.GetPropertyCssValue(StringTable5.Lookup(-844952087)) as PrimitiveValue;
            var secondValue = (object)style.GetPropertyCssValue(StringTable5.Lookup(-844957277)) as PrimitiveValue;
            CssValue thirdValue = style.GetPropertyCssValue(StringTable5.Lookup(-844954895));
            CssValue verticalValue = style.GetPropertyCssValue(StringTable5.Lookup(-844722672));
            var verticalSize = (object)style.GetPropertyCssValue(StringTable5.Lookup(-844954082)) as PrimitiveValue;
            // Parent style is looked up only when a parent element exists; parentMargin stays null
            // otherwise.
            ICssStyleDeclaration parentStyle = element.ParentElement != null ? provider.__n284e8decb7265d19e9efcd8f(element.ParentElement) : null;
            CssValue parentMargin = parentStyle == null ? null : parentStyle.GetPropertyCssValue(StringTable5.Lookup(-844994138));
            // Later blocks overwrite earlier results, so Split from the last block outranks Skip.
            // For example, an element that matches both the first and third blocks returns Split.
            var result = RewriteResult.None;
            if (IsFilteringEnabled())
            {
                // Enters when margin's text equals the table string, or when firstValue or
                // secondValue reads zero as a float in unit code 1. Inside, the rewrite needs
                // secondValue at zero or thirdValue's text equal to the same string.
                if (margin.CSSText == StringTable5.Lookup(-844747028) || (firstValue != null && firstValue.GetFloatValue(1) == 0f || secondValue != null && secondValue.GetFloatValue(1) == 0f))
                {
                    if (secondValue != null && secondValue.GetFloatValue(1) == 0f || thirdValue.CSSText == StringTable5.Lookup(-844747028))
                    {
                        // Removes every name from fgqy that starts with the margin property's
                        // table name.
                        foreach (string name in element.fgqy())
                        {
                            if (name.StartsWith(StringTable5.Lookup(-844994138)))
                            {
                                element.fgre(name);
                            }
                        }

                        // The margin is written back only when the parent has a computed margin
                        // that differs from the table string.
                        if (parentMargin != null && parentMargin.CSSText != StringTable5.Lookup(-844747028))
                        {
                            element.fgrc(StringTable5.Lookup(-844994138), StringTable5.Lookup(-844747028));
                        }

                        result = RewriteResult.Skip;
                    }
                }
            }

            if (IsKeepWhitespace())
            {
                // Triggers on verticalValue's text matching the table string or on verticalSize
                // reading zero, and removes names that start with a second prefix.
                if (verticalValue != null && verticalValue.CSSText == StringTable5.Lookup(-844747028) || verticalSize != null && verticalSize.GetFloatValue(1) == 0f)
                {
                    foreach (string name in element.fgqy())
                    {
                        if (name.StartsWith(StringTable5.Lookup(-845110260)))
                        {
                            element.fgre(name);
                        }
                    }

                    // The property is set only when its computed text is not already the table
                    // string.
                    if (verticalValue == null || verticalValue.CSSText != StringTable5.Lookup(-844747028))
                    {
                        element.fgrc(StringTable5.Lookup(-844722672), StringTable5.Lookup(-844747028));
                    }

                    result = RewriteResult.Skip;
                }
            }

            if (IsDropEmptyNodes())
            {
                // Split requires both margin and the vertical property to equal the table string,
                // each judged from the computed style or from the element's own fgra value.
                if (margin.CSSText == StringTable5.Lookup(-844747028) || element.fgrg(StringTable5.Lookup(-844994138)) && string.Equals(element.fgra(StringTable5.Lookup(-844994138)), StringTable5.Lookup(-844747028)))
                {
                    if (verticalValue != null && verticalValue.CSSText == StringTable5.Lookup(-844747028) || element.fgrg(StringTable5.Lookup(-844722672)) && string.Equals(element.fgra(StringTable5.Lookup(-844722672)), StringTable5.Lookup(-844747028)))
                    {
                        result = RewriteResult.Split;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Invoked for the closing of each element.
        /// </summary>
        /// <param name="node">Node.</param>
        public override RewriteResult Leave(Node3 node)
        {
            // Repeats ApplyStyles' fgrg test so the skipDepth increments and decrements stay
            // balanced.
            var element = (object)node as Element6;
            if (element != null && element.fgrg(StringTable5.Lookup(-844728622)))
            {
                skipDepth--;
            }

            return RewriteResult.None;
        }
    }

    /// <summary>
    /// Represents a table of glyph sequences and index records.
    /// </summary>
    internal sealed class CharacterMap3 : TableBase
    {
        /// <summary>
        /// Null until Read runs, so GetSequenceCount and GetSequence throw a NullReferenceException
        /// before then. altSequence behaves the same way.
        /// </summary>
        private List<ushort> sequence;

        private List<ushort> altSequence;

        /// <summary>
        /// Holds one fewer entry than the count stored in the stream.
        /// </summary>
        private readonly List<ushort> glyphs = new List<ushort>();

        private readonly List<IndexPair> records = new List<IndexPair>();

        internal CharacterMap3(long offset) : base(offset)
        {
        }

        internal int GetSequenceCount()
        {
            return sequence.Count;
        }

        /// <summary>
        /// ToArray returns a copy, so callers cannot change the stored lists through the arrays
        /// returned by these getters.
        /// </summary>
        internal ushort[] GetSequence()
        {
            return sequence.ToArray();
        }

        internal int GetGlyphCount()
        {
            // Adds back the one entry not stored in glyphs, giving the count as read. For example,
            // a stored count of 4 reads 3 glyphs and reports 4, and a stored count of 0 reads none
            // and reports 1.
            return glyphs.Count + 1;
        }

        internal ushort[] GetGlyphs()
        {
            return glyphs.ToArray();
        }

        internal int GetAltSequenceCount()
        {
            return altSequence.Count;
        }

        internal ushort[] GetAltSequence()
        {
            return altSequence.ToArray();
        }

        internal int GetRecordCount()
        {
            return records.Count;
        }

        internal IndexPair[] GetRecords()
        {
            return records.ToArray();
        }

        /// <summary>
        /// An index outside 0 to GetRecordCount minus 1 throws ArgumentOutOfRangeException.
        /// </summary>
        public IndexPair GetRecord(int index)
        {
            return records[index];
        }

        /// <summary>
        /// Reads values in a fixed order: the first sequence, a 16-bit count and count minus 1
        /// glyphs, the alternate sequence, then a record count followed by two values per record.
        /// Calling Read again appends to glyphs and records but replaces both sequences.
        /// </summary>
        public override void Read(BigEndianReader2 reader)
        {
            reader.bhfp(dlfx);
            sequence = TableBase.dlga(reader);
            ushort glyphCount = reader.bhfe();
            // The ushort count is promoted to int, so a count of 0 gives an upper bound of -1 and
            // the loop reads nothing.
            for (int i = 0; i < glyphCount - 1; i++)
            {
                glyphs.Add(reader.bhfe());
            }

            altSequence = TableBase.dlga(reader);
            for (int recordCount = reader.bhfe(), i = 0; i < recordCount; i++)
            {
                // Arguments are evaluated left to right, so the first value read becomes the
                // pair's first member.
                records.Add(new IndexPair(reader.bhfe(), reader.bhfe()));
            }

            // The parsed records are passed to IRecord2.dtli together with the glyph count as
            // GetGlyphCount reports it.
            IRecord2.dtli(records, GetGlyphCount());
        }
    }
