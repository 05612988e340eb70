/*
 * Runs a stream-driven document interpreter over a drawing element. Initialize builds a fresh
 * tracker, value store, evaluation stack, child list and diagnostics sink, positions the reader
 * using the DOS EPS header, and pushes the reader as the first item on the value store. Advance
 * and TryProcessNext each peek the top DocumentItem, let it apply itself to the EvalStack, and pop
 * it once it reports completion, and the two loop methods repeat these steps until one returns
 * false. Run chains Initialize, AdvanceLoop and ResetProcessor, and EndInitialize finishes the
 * graphics target afterwards. A separate pair of request maps is resolved through the static
 * Resolve.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

internal sealed partial class ContentLoader : IStreamHolder2, IContentLoader
{
    private DrawingElement element;
    private bool allowConvert;
    private DocumentStream reader;
    /// <summary>
    /// Static, so one flag is shared by every ContentLoader through GetGlobalSuppress and
    /// SetGlobalSuppress.
    /// </summary>
    private static bool globalSuppress;
    private bool suspended;
    private DosEpsHeader header;
    private ProgressTracker2 tracker;
    private ValueStore2 values;
    private EvalStack processor;
    private CloneOperation children;
    private DiagnosticsSink diagnostics;
    /// <summary>
    /// Set only by the int constructor; when null, EndInitialize always takes the finishing path.
    /// </summary>
    private int? level;
    /// <summary>
    /// Only GdiToPdf yields an extra action when the value store empties, and Advance clears it to
    /// None after using it, so that action is queued at most once.
    /// </summary>
    private ContentLoader.LoadMode mode;
    private Dictionary<DocumentItem, ConfigSection> completedRequests;
    /// <summary>
    /// Requests waiting for Resolve, which moves usable entries into completedRequests and then
    /// clears this map.
    /// </summary>
    private Dictionary<DocumentItem, ConfigSection> pendingRequests;
    private bool enabled = true;
    /// <summary>
    /// Replaced as a whole by SetErrors, so AddError then appends to the caller's list.
    /// </summary>
    private IList<Exception> errors = new List<Exception>();
    private bool active = true;
    /// <summary>
    /// allowConvert is kept until Initialize hands it to the new EvalStack.
    /// </summary>
    public ContentLoader(DrawingElement element, bool allowConvert)
    {
        this.element = element;
        this.allowConvert = allowConvert;
    }
    /// <summary>
    /// Chains to the main constructor with allowConvert false.
    /// </summary>
    public ContentLoader(DrawingElement element, ContentLoader.LoadMode mode) : this(element, false)
    {
        this.mode = mode;
    }
    /// <summary>
    /// Chains with allowConvert false and stores the depth that EndInitialize compares against.
    /// </summary>
    public ContentLoader(DrawingElement element, int level) : this(element, false)
    {
        this.level = new int?(level);
    }
    /// <summary>
    /// Needs a reader set first, since it positions that reader and pushes it. Passing
    /// alreadyPositioned as true skips the byte-skipping loop but still applies the level and the
    /// mark.
    /// </summary>
    public void Initialize(bool alreadyPositioned)
    {
        // The busy flag reads the previous processor before the next lines replace it, so on a
        // first call it is false.
        CanvasState2 canvasState = new CanvasState2(this.element, (SizeF)this.element.GetDimensions(), this.processor != null && this.processor.IsBusy());
        this.tracker = new ProgressTracker2();
        this.values = new ValueStore2();
        this.processor = new EvalStack(this, canvasState, this.allowConvert);
        this.children = new CloneOperation();
        this.diagnostics = new DiagnosticsSink();
        DocumentStream stream = this.reader;
        // Example: with psOffset 30 and psLength 1000, bytes are read one at a time until position
        // 30, stopping early at end of input. Then 1030 goes to SetLevel and 1000 to SetMark.
        if (this.header.psOffset != 0)
        {
            while (stream.GetInput().Position < this.header.psOffset && !alreadyPositioned)
            {
                if (stream.GetInput().ReadByte() == -1)
                {
                    break;
                }
            }
            stream.SetLevel(this.header.psOffset + this.header.psLength);
            stream.SetMark(this.header.psLength);
        }
        else
        {
            // With no offset, the stream is reset and marked with int.MaxValue, the same mark
            // AttachReader uses.
            stream.Reset();
            stream.SetMark(int.MaxValue);
        }
        ((ObjectList)this.values).Push(this.reader);
    }
    /// <summary>
    /// Picks a border-settings target, then either records the called level on it or finishes it
    /// and copies its state to every child canvas.
    /// </summary>
    public void EndInitialize()
    {
        DrawingElement canvasTarget = this.processor.GetCanvasState().GetGraphicsTarget();
        IBorderSettings target = this.element as IBorderSettings;
        // The element itself is used only when it is ready and the reader reports truncation;
        // otherwise the canvas's current graphics target is used.
        if (!this.IsElementReady() || !this.reader.IsTruncated())
        {
            target = canvasTarget as IBorderSettings;
        }
        if (target != null)
        {
            // Example with level 2: a target at depth 3 is left alone, depth 2 on an
            // ImageRenderDevice gets SetCalledLevels(2), and depth 1 (or no level at all) is
            // finished.
            if (this.level.HasValue && !(target.GetDepth() < this.level.Value))
            {
                if (target.GetDepth() == this.level.Value && target is ImageRenderDevice)
                {
                    ((ImageRenderDevice)target).InternalDevice.SetCalledLevels(this.level.Value);
                }
            }
            else
            {
                try
                {
                    target.FinishLine();
                    target.StartRun(null);
                    this.processor.GetCanvasState().SetGraphicsTarget((DrawingElement)target);
                    // Each child entry is cast to CanvasState2 and its target to IBorderSettings,
                    // so an entry of another type throws InvalidCastException.
                    for (int i = 0; i < this.children.Count(); i++)
                    {
                        ((IBorderSettings)((CanvasState2)this.children.ItemAt(i)).GetGraphicsTarget()).CopyStateFrom(target);
                    }
                }
                catch (IOException exception)
                {
                    // The IOException is kept as the inner exception.
                    throw new Exception(StringTable5.Lookup(-845048999), exception);
                }
            }
        }
    }
    public void AttachReader(DocumentStream stream)
    {
        this.SetReader(stream, int.MaxValue);
    }
    public DocumentStream GetReader()
    {
        return this.reader;
    }
    /// <summary>
    /// The mark is applied to the stream as soon as it is attached.
    /// </summary>
    public void SetReader(DocumentStream stream, int mark)
    {
        this.reader = stream;
        stream.SetMark(mark);
    }
    public PostScriptLexer GetReaderInfo()
    {
        return this.reader.GetLexer();
    }
    internal BufferedStreamBase GetReaderHeader()
    {
        return this.reader.BaseStream;
    }
    public void SetHeader(DosEpsHeader header)
    {
        this.header = header;
    }
    public ProgressTracker2 GetTracker()
    {
        return this.tracker;
    }
    public ValueStore2 GetValueStore()
    {
        return this.values;
    }
    public EvalStack GetProcessor()
    {
        return this.processor;
    }
    public CloneOperation GetChildren()
    {
        return this.children;
    }
    public DiagnosticsSink GetDiagnostics()
    {
        return this.diagnostics;
    }
    /// <summary>
    /// Any mode other than GdiToPdf gives null, which lets Advance report the end of input.
    /// </summary>
    private ActionBase2 CreateAction(ContentLoader.LoadMode loadMode)
    {
        if (loadMode == ContentLoader.LoadMode.GdiToPdf)
        {
            return new DrawingPassRunner();
        }
        return null;
    }
    public bool Advance()
    {
        return this.Advance(true);
    }
    /// <summary>
    /// Returns false only when the store is empty and no mode action remains, or when a
    /// ProcessingException arrives while either processor flag is set; every other case returns
    /// true.
    /// </summary>
    public bool Advance(bool throwExceptionOnBreak)
    {
        ActionBase2 action;
        // On an empty store, the reader end is marked and the mode action, if any, is queued.
        if (this.values.IsEmpty())
        {
            this.reader.MarkEnd();
            action = this.CreateAction(this.mode);
            if (action == null)
            {
                return false;
            }
            ((ObjectList)this.values).Push(action);
            this.mode = ContentLoader.LoadMode.None;
        }
        DocumentItem item = this.values.Peek2();
        try
        {
            // TryApply returning true means the item is done and is popped; a SeekMarkerFormatter
            // is pushed straight back so it stays on top.
            if (item.TryApply(this.processor))
            {
                DocumentItem next = (DocumentItem)this.values.Pop();
                if (next is SeekMarkerFormatter)
                {
                    ((ObjectList)this.values).Push(next);
                }
            }
        }
        catch (ProcessingException)
        {
            // Other ProcessingExceptions are swallowed and the loop carries on.
            if (this.processor.GetFlagA() || this.processor.GetFlagB())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Clears the store with Reset2, pops once more, then pushes a looked-up string as the next
    /// value.
    /// </summary>
    internal void EnqueueFailure()
    {
        this.values.Reset2();
        this.values.Pop();
        this.values.Push(StringTable5.Lookup(-845028085));
    }
    /// <summary>
    /// A NotSupportedFailure is written to standard error and stepping continues. An
    /// InvalidCastException ends the loop silently.
    /// </summary>
    public void AdvanceLoop()
    {
        bool value = false;
        try
        {
            do
            {
                try
                {
                    value = this.Advance(false);
                }
                catch (NotSupportedFailure)
                {
                    Console.Error.WriteLine(StringTable5.Lookup(-845022463));
                    value = true;
                }
            }
            while (value);
        }
        catch (InvalidCastException)
        {
        }
    }
    /// <summary>
    /// The order matters: Initialize creates the processor that the loop drives and that
    /// ResetProcessor resets.
    /// </summary>
    public void Run(bool alreadyPositioned)
    {
        Initialize(alreadyPositioned);
        AdvanceLoop();
        ResetProcessor();
    }
    /// <summary>
    /// Unlike Advance, an empty store stops at once without queuing a mode action, an EndMarker is
    /// popped and stops the loop, and ProcessingException never stops it.
    /// </summary>
    public bool TryProcessNext()
    {
        if (this.values.IsEmpty())
        {
            return false;
        }
        DocumentItem item = this.values.Peek2();
        if (item is EndMarker)
        {
            this.values.Pop();
            return false;
        }
        try
        {
            if (item.TryApply(this.processor))
            {
                DocumentItem next = (DocumentItem)this.values.Pop();
                if (next is SeekMarkerFormatter)
                {
                    ((ObjectList)this.values).Push(next);
                }
            }
        }
        catch (ProcessingException)
        {
        }
        return true;
    }
    /// <summary>
    /// Same error handling as AdvanceLoop, stepping with TryProcessNext.
    /// </summary>
    public void ProcessLoop()
    {
        bool value = false;
        try
        {
            do
            {
                try
                {
                    value = this.TryProcessNext();
                }
                catch (NotSupportedFailure)
                {
                    Console.Error.WriteLine(StringTable5.Lookup(-845022463));
                    value = true;
                }
            }
            while (value);
        }
        catch (InvalidCastException)
        {
        }
    }
    /// <summary>
    /// The null check covers calls made before Initialize.
    /// </summary>
    private void ResetProcessor()
    {
        if (this.processor != null)
        {
            this.processor.ResetSequence();
        }
    }
    public bool GetEnabled()
    {
        return this.enabled;
    }
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    public void AddError(string message)
    {
        this.errors.Add(new MessageException(message));
    }
    public void SetErrors(IList<Exception> convertExceptions)
    {
        this.errors = convertExceptions;
    }
    public static bool GetGlobalSuppress()
    {
        return globalSuppress;
    }
    public static void SetGlobalSuppress(bool value)
    {
        globalSuppress = value;
    }
    public bool GetActive()
    {
        return this.active;
    }
    public void SetActive(bool value)
    {
        this.active = value;
    }
    public bool GetSuspended()
    {
        return this.suspended;
    }
    public void SetSuspended(bool value)
    {
        this.suspended = value;
    }
    private bool IsElementReady()
    {
        if (this.element.IsReady)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Created lazily on first access, so callers never receive null.
    /// </summary>
    internal Dictionary<DocumentItem, ConfigSection> GetPendingRequests()
    {
        if (this.pendingRequests == null)
        {
            this.pendingRequests = new Dictionary<DocumentItem, ConfigSection>();
        }
        return this.pendingRequests;
    }
    /// <summary>
    /// Null may be stored, and the next GetPendingRequests then creates a new empty map.
    /// </summary>
    internal void SetPendingRequests(Dictionary<DocumentItem, ConfigSection> value)
    {
        this.pendingRequests = value;
    }
    internal Dictionary<DocumentItem, ConfigSection> GetCompletedRequests()
    {
        if (this.completedRequests == null)
        {
            this.completedRequests = new Dictionary<DocumentItem, ConfigSection>();
        }
        return this.completedRequests;
    }
    internal void Resolve()
    {
        ContentLoader.Resolve(this.GetPendingRequests(), this.GetCompletedRequests());
    }
    /// <summary>
    /// Pending entries are grouped by a named entry of their section. The first section seen for a
    /// group is resolved through ResolveEntry, and later entries in the same group reuse that
    /// section in completed. For example, if A and B share group K, A is resolved, and then
    /// completed[B] is set to A's section.
    /// </summary>
    internal static void Resolve(Dictionary<DocumentItem, ConfigSection> pending, Dictionary<DocumentItem, ConfigSection> completed)
    {
        PruneEmpty(pending);
        // PruneEmpty already tolerates null, so the null check comes after it.
        if (pending == null || pending.Count == 0)
        {
            return;
        }
        Dictionary<DocumentItem, ConfigSection> resolved = new Dictionary<DocumentItem, ConfigSection>();
        DocumentItem key;
        int num = 0;
        ConfigSection val;
        foreach (DocumentItem key_local0 in pending.Keys)
        {
            val = pending[key_local0];
            key = val.GetEntryByName(StringTable5.Lookup(-844877483));
            // A group only enters resolved when ResolveEntry accepts its type, so a later entry of
            // a rejected group is tried again.
            if (!resolved.ContainsKey(key))
            {
                num += ContentLoader.ResolveEntry(key_local0, key, val, resolved, completed);
            }
            else
            {
                completed[key_local0] = resolved[key];
            }
        }
        // Pending is cleared even for entries whose type was not accepted, so those entries are
        // dropped.
        pending.Clear();
    }
    /// <summary>
    /// Types 1, 3 and 32 are written through FontPatcher and recorded in both maps. Any other type
    /// changes nothing and returns 0.
    /// </summary>
    private static int ResolveEntry(DocumentItem keyOld, DocumentItem keyNew, ConfigSection obj, Dictionary<DocumentItem, ConfigSection> hashTableNew, Dictionary<DocumentItem, ConfigSection> hashTableCompleted)
    {
        int num = obj.GetInt(StringTable5.Lookup(-844776370));
        int num2 = 0;
        if (num == 1 || (num == 3 || num == 32))
        {
            if (num == 1)
            {
                num2 = FontPatcher.WriteGlyphRun(obj);
            }
            else
            if (num == 3 || num == 32)
            {
                num2 = FontPatcher.WriteGlyphRunFromSource(obj);
            }
            ConfigSection val = obj;
            hashTableCompleted[keyOld] = val;
            hashTableNew[keyNew] = val;
        }
        return num2;
    }
    /// <summary>
    /// Keys whose named node has no children are collected first and removed afterwards, because a
    /// Dictionary cannot be changed while its keys are enumerated.
    /// </summary>
    private static void PruneEmpty(Dictionary<DocumentItem, ConfigSection> requests)
    {
        if (requests == null)
        {
            return;
        }
        List<DocumentItem> objectList = new List<DocumentItem>();
        foreach (DocumentItem key in requests.Keys)
        {
            if (requests[key].GetNode(StringTable5.Lookup(-844877348)).NodeCount() != 0)
            {
                continue;
            }
            objectList.Add(key);
        }
        foreach (DocumentItem key_local1 in objectList)
        {
            requests.Remove(key_local1);
        }
    }
}
