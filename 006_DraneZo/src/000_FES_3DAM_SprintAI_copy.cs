/*
 * Holds several separate pieces of a rendering library. One resolver yields no number builder, and
 * a calculator turns a number, or a percentage of a target element's length, into an absolute
 * integer string. A path-segment list rebuilds itself segment by segment, and an abstract page
 * base passes a cursor's items to subclass handlers while logging each message once per concrete
 * type. A font header is read field by field in big-endian order, with later fields read only for
 * higher version numbers. A rendering operation picks a tree builder by media type, parses a text
 * source, then queues ready-state steps and returns a completion object that reports their
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Source resolver for numbers that produces no builder.
/// </summary>
internal sealed class EmptyResultFactory : SourceResolver<SvgNumber>
{
    /// <summary>
    /// Always returns null, so any caller asking this resolver for a number builder gets none and
    /// must handle that.
    /// </summary>
    public override ValueHolder25<SvgNumber> CreateBuilder(DocumentSession2 session)
    {
        return null;
    }
}

/// <summary>
/// Computes an absolute value from a number or a percentage of the target's value.
/// </summary>
internal sealed class DiscountCalculator : ModelBase
{
    /// <summary>
    /// Only stores the inputs; nothing is computed until Evaluate runs.
    /// </summary>
    public DiscountCalculator(string value, ReportElement element)
    {
        rawValue = value;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
        // A plain number wins over the percent branch: it is parsed as a length, stored as an
        // integer string, and the method returns without looking at the target.
        if (MarkupLoader.IsNumeric(rawValue))
        {
            int length = UnitParser.ParseLength("length", rawValue);
            computedValue = length.ToString();
            return;
        }

        // The third argument passes true, so matching "percent" is presumably case-insensitive.
        // The text is stripped in any case before the number is parsed.
        if (UtilityHelpers.Contains(rawValue, "percent", true))
        {
            // Convert.ToDecimal accepts fractional values, for example "12.5percent".
            decimal percent = Convert.ToDecimal(Regex.Replace(rawValue, "percent", string.Empty, RegexOptions.IgnoreCase).Trim());
            // The percentage is taken of the target element's own length property. If that text is
            // empty or not numeric, computedValue is left as it was. Text such as "abcpercent"
            // never gets here, because Convert.ToDecimal throws a FormatException on the stripped
            // remainder.
            string baseText = MarkupLoader.GetPropertyText(target, "length");
            if (UtilityHelpers.HasLength(baseText))
            {
                if (MarkupLoader.IsNumeric(baseText))
                {
                    // Example: base "100" and rawValue "12.5percent" give 100 * (12.5 / 100) =
                    // 12.5, and Math.Round on a decimal rounds midpoints to even, so the result is
                    // "12". Base "250" with "10percent" gives "25".
                    computedValue = Convert.ToString(Math.Round(Convert.ToDecimal(baseText) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
                }
            }
        }
    }
}

/// <summary>
/// Implements a collection class for SVG path segments.
/// The objects in the collection can be accessed by index and are included in the collection in numerical order.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegList")]
[Scope(ElementKind.Standard)]
internal sealed class SvgPathSegList : TrackedList<PathSeg>
{
    /// <summary>
    /// Builds a new list and appends, in the same order, whatever each segment's CreateInstance
    /// returns, cast back to PathSeg; an empty list yields an empty new list.
    /// </summary>
    internal override object CreateInstance()
    {
        SvgPathSegList list = new SvgPathSegList();
        foreach (PathSeg item in this)
        {
            list.AppendItem((PathSeg)item.CreateInstance());
        }
        return list;
    }
}

/// <summary>
/// Base class for document parts that process their content through a result cursor.
/// </summary>
internal abstract class DocumentPageBase : IDocumentPartFactory
{
    protected StyleSheet styleSheet;
    protected MediaList mediaList;
    protected StateHolder5 formState;
    protected ValueStack3 cssParser;
    protected DocumentModel domDocument;
    protected ILogger2 logger;
    private ReaderBase pendingTask;
    /// <summary>
    /// Subclasses supply the two steps of ProcessPath: CreateResult turns the source into a cursor,
    /// and ProcessResult handles the item at the cursor's current position.
    /// </summary>
    protected abstract SequenceCursor CreateResult(BufferChain source);
    protected abstract void ProcessResult(SequenceCursor cursor);
    /// <summary>
    /// Guards the static loggedMessages dictionary, which every instance of every subclass shares.
    /// </summary>
    private static readonly object loggedMessagesLock = new object();

    public DocumentPageBase()
    {
        cssParser = new ValueStack3();
        styleSheet = new StyleSheet();
        mediaList = new MediaList();
        formState = new StateHolder5();
        domDocument = new DocumentModel();
        // The logger is fetched from the current platform services once, at construction.
        logger = Platform2.GetCurrent().GetServices().GetLogger();
    }

    /// <summary>
    /// Keys are the concrete type's full name followed by the message text. Nothing in this class
    /// removes entries, so the dictionary grows with each distinct message.
    /// </summary>
    private static Dictionary<string, string> loggedMessages = new Dictionary<string, string>();

    public StyleSheet GetFonts()
    {
        return styleSheet;
    }

    public MediaList GetMediaList()
    {
        return mediaList;
    }

    public StateHolder5 GetForms()
    {
        return formState;
    }

    public ValueStack3 GetPages()
    {
        return cssParser;
    }

    public DocumentModel GetActions()
    {
        return domDocument;
    }

    public ILogger2 GetOutlines()
    {
        return logger;
    }

    public ReaderBase PendingTask()
    {
        return pendingTask;
    }

    public void SetPendingTask(ReaderBase task)
    {
        pendingTask = task;
    }

    /// <summary>
    /// Calls ProcessResult once for each successful MoveNext, so a cursor with no items does
    /// nothing. Any exception from CreateResult, MoveNext or ProcessResult is wrapped in
    /// DecodeException2 with the original as its inner exception, so callers see one exception
    /// type.
    /// </summary>
    public void ProcessPath(BufferChain source)
    {
        try
        {
            SequenceCursor cursor = CreateResult(source);
            while (cursor.MoveNext())
            {
                ProcessResult(cursor);
            }
        }
        catch (Exception e)
        {
            throw new DecodeException2("Failed to process the document content.", e);
        }
    }

    /// <summary>
    /// Logs a message only once per type.
    /// </summary>
    protected void LogOnce(string message)
    {
        // Because the type name is part of the key, two subclasses logging the same text each log
        // it once. Example: subclasses A and B both logging "x" produce two log lines, and a later
        // call from A with "x" produces none.
        string key = GetType().FullName + message;
        // Checks under the lock so that two threads cannot both add and log.
        lock (loggedMessagesLock)
        {
            if (!loggedMessages.ContainsKey(key))
            {
                if (!loggedMessages.ContainsKey(key))
                {
                    loggedMessages.Add(key, message);
                    logger.LogMessage(string.Format("{0}", message));
                }
            }
        }
    }

    public delegate void Callback();
}

/// <summary>
/// Font header table read from a font file.
/// </summary>
internal sealed class FontTableHeader
{
    internal ushort Version;
    internal short AverageCharWidth;
    internal ushort WeightIndex;
    internal ushort HeightUnits;
    internal ushort WeightClass;
    internal short OffsetX;
    internal short OffsetY;
    internal short OffsetScale;
    internal short SlantOffset;
    internal short ReservedA;
    internal short ReservedB;
    internal short ReservedC;
    internal short ReservedD;
    internal short ReservedE;
    internal short ReservedF;
    internal short MetricDataFormat;
    internal byte[] PanoseBytes;
    internal uint CharacterRangeOne;
    internal uint CharacterRangeTwo;
    internal uint CharacterRangeThree;
    internal uint CharacterRangeFour;
    internal byte[] VendorTagBytes;
    internal ushort StyleFlags;
    internal ushort WeightValue;
    internal ushort WidthValue;
    internal short SlopeValue;
    internal short SerifValue;
    internal short ReservedG;
    internal ushort ReservedH;
    internal ushort ReservedI;
    internal uint FirstCharIndex;
    internal uint LastCharIndex;
    internal short ReservedJ;
    internal short ReservedK;
    internal ushort ReservedL;
    internal ushort ReservedM;
    internal ushort ReservedN;

    /// <summary>
    /// Reads fields strictly in declaration order, so the reader must be positioned at the start of
    /// the table. Every version reads through ReservedI, version 1 adds the two char-index fields,
    /// and version 2 or higher adds five more. Fields that are not read keep the value zero.
    /// </summary>
    internal FontTableHeader(ReaderAdapter reader)
    {
        Version = reader.ReadBigEndianUInt16();
        AverageCharWidth = reader.ReadBigEndianInt16();
        WeightIndex = reader.ReadBigEndianUInt16();
        HeightUnits = reader.ReadBigEndianUInt16();
        WeightClass = reader.ReadBigEndianUInt16();
        OffsetX = reader.ReadBigEndianInt16();
        OffsetY = reader.ReadBigEndianInt16();
        OffsetScale = reader.ReadBigEndianInt16();
        SlantOffset = reader.ReadBigEndianInt16();
        ReservedA = reader.ReadBigEndianInt16();
        ReservedB = reader.ReadBigEndianInt16();
        ReservedC = reader.ReadBigEndianInt16();
        ReservedD = reader.ReadBigEndianInt16();
        ReservedE = reader.ReadBigEndianInt16();
        ReservedF = reader.ReadBigEndianInt16();
        MetricDataFormat = reader.ReadBigEndianInt16();
        // Ten raw bytes, read without any byte-order conversion.
        PanoseBytes = reader.ReadBytes(10);
        CharacterRangeOne = reader.ReadBigEndianUInt32();
        // All versions hold the four range fields.
        CharacterRangeTwo = reader.ReadBigEndianUInt32();
        CharacterRangeThree = reader.ReadBigEndianUInt32();
        CharacterRangeFour = reader.ReadBigEndianUInt32();
        VendorTagBytes = reader.ReadBytes(4);
        StyleFlags = reader.ReadBigEndianUInt16();
        WeightValue = reader.ReadBigEndianUInt16();
        WidthValue = reader.ReadBigEndianUInt16();
        SlopeValue = reader.ReadBigEndianInt16();
        SerifValue = reader.ReadBigEndianInt16();
        ReservedG = reader.ReadBigEndianInt16();
        ReservedH = reader.ReadBigEndianUInt16();
        ReservedI = reader.ReadBigEndianUInt16();
        // Version is unsigned, so this stops only for version 0.
        if (Version <= 0)
        {
            return;
        }
        FirstCharIndex = reader.ReadBigEndianUInt32();
        LastCharIndex = reader.ReadBigEndianUInt32();
        if (Version <= 1)
        {
            return;
        }
        ReservedJ = reader.ReadBigEndianInt16();
        ReservedK = reader.ReadBigEndianInt16();
        ReservedL = reader.ReadBigEndianUInt16();
        ReservedM = reader.ReadBigEndianUInt16();
        ReservedN = reader.ReadBigEndianUInt16();
    }

    /// <summary>
    /// Maps flag bits to System.Drawing styles: bit value 1 to Italic, 2 to Underline, 16 to
    /// Strikeout and 32 to Bold; other bits are ignored. FontStyle.Regular is zero, so an unset bit
    /// adds nothing. Example: StyleFlags 33 (32 + 1) gives Bold | Italic.
    /// </summary>
    internal FontStyle GetFontStyle()
    {
        return ((StyleFlags & 1) != 0 ? FontStyle.Italic : FontStyle.Regular)
            | ((StyleFlags & 2) != 0 ? FontStyle.Underline : FontStyle.Regular)
            | ((StyleFlags & 16) != 0 ? FontStyle.Strikeout : FontStyle.Regular)
            | ((StyleFlags & 32) != 0 ? FontStyle.Bold : FontStyle.Regular);
    }
}

/// <summary>
/// Loads a document from a text source and raises its ready-state events.
/// </summary>
internal sealed class RenderingOperation : IPageTree
{
    private LoadState state;
    private DocumentSession2 session;
    private IIndexResolver root;
    private ReportingBase reader;
    private MediaType mediaType;

    public RenderingOperation(LoadState state, DocumentSession2 session, string mediaType)
    {
        this.state = state;
        this.session = session;
        this.mediaType = (MediaType)mediaType;
    }

    private void CreateReader()
    {
        // These four media-type tokens get NodeBuilder4; every other type, including unrecognized
        // ones, is parsed with HtmlTreeBuilder.
        if (Config2.Tokens.Token06 == mediaType || Config2.Tokens.Token09 == mediaType || Config2.Tokens.Token08 == mediaType || Config2.Tokens.Token10 == mediaType)
        {
            reader = new NodeBuilder4(session);
            return;
        }
        reader = new HtmlTreeBuilder(session);
    }

    public IIndexResolver GetRoot()
    {
        return root;
    }

    public void SetRoot(IIndexResolver value)
    {
        root = value;
    }

    public bool IsLoaded()
    {
        return state == LoadState.Loaded;
    }

    internal ReportingBase Executor()
    {
        return reader;
    }

    /// <summary>
    /// Same as Run with no cancellation.
    /// </summary>
    public CompletionArgs GetPage(ITextSource source)
    {
        return Run(source, CancellationToken.None);
    }

    public CompletionArgs Run(ITextSource source, CancellationToken cancellationToken)
    {
        // A fresh reader is created on each run, replacing any earlier one that Executor returned.
        CreateReader();
        // The elapsed time of opening the source is passed to the session statistics as parse
        // time; the progress stage covers only the Open call.
        using (ElapsedTimer2.Measure(new Action<int>(session.GetStatistics().RecordParseTime)))
        {
            using (session.GetProgress().BeginStage())
            {
                reader.Open(source, cancellationToken);
            }
        }
        // Parsing is done here; GetPages then schedules the load steps, and the returned
        // completion finishes only after they run.
        return GetPages();
    }

    public DocumentFragmentNode CreatePage(ITextSource source, Node4 parent)
    {
        // Always uses HtmlTreeBuilder, whatever the media type, and replaces the reader that
        // WriteLines would use.
        reader = new HtmlTreeBuilder(session);
        // parent is cast with as, so a parent that is not an Element6 passes null to Enumerate.
        IEnumerable<Node4> nodes = Executor().Enumerate(source, parent as Element6);
        DocumentFragmentNode fragment = parent.OwnerDocument.CreateDocumentFragment();
        foreach (Node4 node in nodes)
        {
            fragment.AppendChild(node);
        }
        return fragment;
    }

    public CompletionArgs GetPages()
    {
        CallbackContext context = new CallbackContext();
        context.owner = this;
        context.document = session.ActiveDocument;
        context.queue = session.GetHistoryManager();
        context.completion = new CompletionWrapper();
        // The three steps run as one list attached under the Loading key for the active document;
        // the context object carries the document, queue and completion that they all share.
        ChainedSource steps = Expression.CreateList(new Action[] { context.BeginWork, context.RunAfterCheck, context.RunCleanup });
        // HandleResult runs only when the attached work did not run to completion; on success the
        // completion is set by MarkFinished instead.
        context.queue.Attach(steps, LookupKey3.Loading, context.document).ContinueWith(new Action<PendingOperation>(context.HandleResult), ContinuationOptions.NotOnRanToCompletion);
        return context.completion.GetCompletion();
    }

    /// <summary>
    /// Requires a reader from Run or CreatePage; each line is written as given, with no separator
    /// between lines.
    /// </summary>
    public void WriteLines(string[] lines)
    {
        foreach (string line in lines)
        {
            Executor().Write(line);
        }
    }

    public void WriteLinesWithReturn(string[] lines)
    {
        foreach (string line in lines)
        {
            Executor().Write(line);
        }
        // A single carriage return is written after all lines, not one per line.
        Executor().Write('\r'.ToString());
    }

    private sealed class CallbackContext
    {
        public DomDocument document;
        public RenderingOperation owner;
        public WorkQueue2 queue;
        public CompletionWrapper completion;

        internal void BeginWork()
        {
            // Marks the document parsed and queues the start event under the Rendering key, so
            // MarkStarted runs later rather than inside this step.
            document.SetReadyState("stage-parsed");
            owner.session.GetProgress().ReportStage("progress-parsed");
            queue.Attach(MarkStarted, LookupKey3.Rendering, document);
        }

        internal void MarkStarted()
        {
            DomEvent.EventInit init = new DomEvent.EventInit();
            init.SetBubbles(true);
            init.SetCancelable(false);
            // The event bubbles and cannot be canceled.
            document.DispatchEvent(DomEvent.CreateFromInit(init));
        }

        internal void RunAfterCheck()
        {
            // CanRun is the condition handed to the queue; the continuation below only handles
            // outcomes other than running to completion.
            CompletionArgs waiting = queue.ContinueWhile(CanRun);
            waiting.ContinueWith(args =>
            {
                // On failure or cancellation the document still reaches both ready states, parsed
                // then loaded, before the completion is faulted with the first inner exception or
                // canceled.
                document.DispatchEvent(DomEvent.FromException(args.GetException()));
                document.SetReadyState("stage-parsed");
                owner.session.GetProgress().ReportStage("progress-parsed");
                document.SetReadyState("stage-loaded");
                owner.session.GetProgress().ReportStage("progress-loaded");
                if (args.IsFaulted())
                {
                    completion.SetException(args.GetException().InnerExceptions[0]);
                    return;
                }
                if (args.IsCanceled())
                {
                    completion.SetCanceled();
                }
            }, ContinuationFlags.NotOnRanToCompletion);
        }

        internal bool CanRun()
        {
            return !document.UserData.HasFlag(Node4.NodeMutationEvents.MutationLock);
        }

        internal void RunCleanup()
        {
            // The load event goes to the sender from the document's header info when one exists;
            // only otherwise is it dispatched on the session window.
            queue.Attach(() =>
            {
                document.SetReadyState("stage-loaded");
                owner.session.GetProgress().ReportStage("progress-loaded");
                UiEvent.EventInit init = new UiEvent.EventInit();
                init.SetBubbles(true);
                init.SetCancelable(false);
                DomEvent loadEvent = UiEvent.CreateBasic(init);
                RequestSenderBase sender = NodeExtensions.GetHeaderInfo(document);
                if (sender != null)
                {
                    sender.Configure(loadEvent);
                    return;
                }
                owner.session.Window.DispatchEvent(loadEvent);
            }, LookupKey3.Rendering, document);
            // This flag is set right after queueing, before the queued load-event action has run.
            document.UserData.SetFlag(Node4.NodeMutationEvents.LoadDispatched);
            // MarkFinished is attached after the load-event action, so completion is signalled
            // from the last step queued here.
            queue.Attach(MarkFinished, LookupKey3.Rendering, document);
        }

        internal void MarkFinished()
        {
            // Completing here is what lets the value returned by GetPages finish successfully.
            document.UserData.SetFlag(Node4.NodeMutationEvents.LockAcquired);
            completion.Complete();
        }

        internal void HandleResult(PendingOperation operation)
        {
            document.DispatchEvent(DomEvent.FromException(operation.GetException()));
            document.SetReadyState("stage-parsed");
            owner.session.GetProgress().ReportStage("progress-parsed");
            document.SetReadyState("stage-loaded");
            owner.session.GetProgress().ReportStage("progress-loaded");
            if (operation.HasException())
            {
                // Only the first inner exception is passed on; any others are dropped.
                completion.SetException(operation.GetException().InnerExceptions[0]);
                return;
            }
            if (operation.IsCanceled())
            {
                completion.SetCanceled();
            }
        }
    }
}
