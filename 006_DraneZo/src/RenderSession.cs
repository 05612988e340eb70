/// <summary>
/// Acts as a print session that keeps a stack of frame states and sends rendered document parts to
/// streams obtained from a ContentSource2. SetPageSettings records each part and, in SingleFile
/// mode, opens a single stream on its first call. SetPageSize counts pages and, in FilePerPage
/// mode, opens a new stream for each page, which Flush then writes and returns to the source.
/// Dispose7 writes any stream still open (all parts for SingleFile, the last part for FilePerPage),
/// then clears the parts and the saved flag so the next SetPageSettings starts fresh. When a
/// DrawingSurfaceWrapper state is set, the mode, label and reset come from it; otherwise defaults
/// apply.
/// </summary>
internal class RenderSession<TFrame, TConfig> : ServiceMap, IPrintSession, System.IDisposable
    where TFrame : ElementState, new()
    where TConfig : PlotSurface
{
    /// <summary>
    /// The frame stack starts empty, so ResetFrames must run before PeekFrame or BeginPage, or
    /// Stack.Peek throws. SetPageSettings calls it when no state is set.
    /// </summary>
    public RenderSession(TConfig config, ContentSource2 streamSource)
    {
        frames = new System.Collections.Generic.Stack<TFrame>();
        SetConfig((TConfig)PlotSurface.PlotSurfaceExtensions.Duplicate(config));
        SetStreamSource(streamSource);
    }

    internal DrawingSurfaceWrapper<TFrame, TConfig> GetState()
    {
        return state;
    }

    /// <summary>
    /// Sets the exporter context.
    /// </summary>
    /// <param name="value">The context.</param>
    internal void SetState(DrawingSurfaceWrapper<TFrame, TConfig> value)
    {
        state = value;
    }

    /// <summary>
    /// Leaves exactly one new frame, the base level that EndPage never pops.
    /// </summary>
    public virtual void ResetFrames()
    {
        frames.Clear();
        frames.Push(CreateFrame());
    }

    /// <summary>
    /// Creates and initialize renderer render item.
    /// </summary>
    protected virtual TFrame CreateFrame()
    {
        // The new() constraint on TFrame guarantees a parameterless constructor; overrides can
        // supply a preconfigured frame instead.
        return System.Activator.CreateInstance<TFrame>();
    }

    internal TConfig GetConfig()
    {
        return config;
    }

    private void SetConfig(TConfig value)
    {
        config = value;
    }

    /// <summary>
    /// Default used by ResolveStateHolder when no state is set, so a session without state behaves
    /// as SingleFile; each call builds a new holder.
    /// </summary>
    internal virtual DrawingSurfaceWrapper<TFrame, TConfig>.StateHolder CreateInitialState()
    {
        DrawingSurfaceWrapper<TFrame, TConfig>.StateHolder holder = new DrawingSurfaceWrapper<TFrame, TConfig>.StateHolder();
        holder.SetKind(DrawingSurfaceWrapper<TFrame, TConfig>.ComparisonKind.SingleFile);
        return holder;
    }

    PlotSurface IPrintSession.GetPrintSettings()
    {
        return GetConfig();
    }

    internal TFrame PeekFrame()
    {
        return frames.Peek();
    }

    ElementState IPrintSession.GetGraphics()
    {
        return PeekFrame();
    }

    internal ContentSource2 GetStreamSource()
    {
        return streamSource;
    }

    private void SetStreamSource(ContentSource2 value)
    {
        streamSource = value;
    }

    internal System.IO.Stream GetStream()
    {
        return stream;
    }

    /// <summary>
    /// Wraps each non-null stream in OffsetStream, which lets the OffsetStream casts in Flush and
    /// Dispose7 succeed; null clears the current stream.
    /// </summary>
    private void SetStream(System.IO.Stream value)
    {
        stream = value == null ? null : new OffsetStream(value);
    }

    /// <summary>
    /// Unwraps the OffsetStream to get the stream the source handed out, which is the one passed
    /// back through WriteStream.
    /// </summary>
    internal System.IO.Stream GetBaseStream()
    {
        OffsetStream offsetStream = stream as OffsetStream;
        if (offsetStream != null)
            return offsetStream.GetInnerStream();
        return stream;
    }

    /// <summary>
    /// Pushes a deep copy of the current top frame so that changes made during the page are
    /// discarded by EndPage. For example, a stack of depth 1 goes to 2 here and returns to 1 after
    /// EndPage.
    /// </summary>
    public virtual void BeginPage()
    {
        frames.Push((TFrame)frames.Peek().DeepCopy());
    }

    public virtual void EndPage()
    {
        // The base frame is kept, so an unmatched EndPage does nothing.
        if (frames.Count > 1)
            frames.Pop();
    }

    protected internal int GetDepth()
    {
        return depth;
    }

    protected internal void SetDepth(int value)
    {
        depth = value;
    }

    internal DomDocument GetCurrentPart()
    {
        return currentPart;
    }

    internal void SetCurrentPart(DomDocument value)
    {
        currentPart = value;
    }

    public virtual void SetPageSettings(DomDocument part)
    {
        // Frames or the wrapper owner are reset before the new part becomes current.
        ResetState();
        SetCurrentPart(part);
        // Parts accumulate until Dispose7 clears them, and a part passed twice is added twice.
        parts.Add(GetCurrentPart());
        if (ResolveStateHolder().GetKind() == DrawingSurfaceWrapper<TFrame, TConfig>.ComparisonKind.SingleFile)
        {
            // In SingleFile mode only the first call after construction or Dispose7 opens a
            // stream, and every later part shares it.
            if (!saved)
            {
                SetStream(GetStreamSource().OpenRead(GetOutputName(), ResolveLabel()));
            }
        }
        // The saved flag is set on the first call in either mode, and depth is zeroed there so the
        // first SetPageSize makes it 1.
        if (!saved)
        {
            SetDepth(0);
            saved = true;
        }
    }

    public virtual void Reset()
    {
        // Only the current part is cleared; the parts list, the stream and the saved flag stay as
        // they are.
        SetCurrentPart(null);
    }

    public virtual void SetPageSize(System.Drawing.SizeF size)
    {
        int current = GetDepth();
        // Depth counts the pages since the first SetPageSettings and serves as the index for
        // buffered opens.
        SetDepth(current + 1);
        if (ResolveStateHolder().GetKind() == DrawingSurfaceWrapper<TFrame, TConfig>.ComparisonKind.FilePerPage)
        {
            // Counts as single-page only when FromPage and ToPage are both present and both equal
            // 1. For example, 1..1 uses OpenRead, while 1..3 or a missing key uses
            // OpenReadBuffered with the current depth. Both values must be boxed ints, or the
            // casts throw.
            bool singlePage = false;
            System.Collections.Generic.IDictionary<PropertyKey, object> entries = ServiceMap.EntryAccessor.GetEntries(this);
            if (entries.ContainsKey(PropertyKey.FromPage))
            {
                if (entries.ContainsKey(PropertyKey.ToPage))
                {
                    singlePage = (int)entries[PropertyKey.FromPage] == 1 && (int)entries[PropertyKey.ToPage] == 1;
                }
            }
            SetStream(singlePage ? GetStreamSource().OpenRead(GetOutputName(), ResolveLabel()) : GetStreamSource().OpenReadBuffered(GetOutputName(), ResolveLabel(), GetDepth()));
        }
    }

    public virtual void Flush()
    {
        // Acts only in FilePerPage mode; SingleFile output waits for Dispose7.
        if (ResolveStateHolder().GetKind() == DrawingSurfaceWrapper<TFrame, TConfig>.ComparisonKind.FilePerPage)
        {
            DomDocument part = GetCurrentPart();
            OffsetStream output = GetStream() as OffsetStream;
            IPrintSession session = GetState();
            // The empty using block scopes the object returned by WritePart. The current state is
            // passed as the session, or this session when no state is set.
            using (Locks.Writer.WritePart(part, output, session ?? this))
            {
            }
            // The unwrapped stream goes back to the source, and the stream is cleared so the next
            // SetPageSize opens a new one.
            GetStreamSource().WriteStream(GetBaseStream());
            SetStream(null);
        }
    }

    /// <summary>
    /// By default every element counts as inside any bounds, and the drawing members below do
    /// nothing so that subclasses can override them.
    /// </summary>
    public virtual bool Contains(Element6 element, System.Drawing.RectangleF bounds)
    {
        return true;
    }

    public virtual void DrawElement(Element6 element)
    {
    }

    public virtual void BeginPath()
    {
    }

    public virtual void MoveTo(System.Drawing.PointF point)
    {
    }

    public virtual void LineTo(System.Drawing.PointF point)
    {
    }

    public virtual void AddRectangle(System.Drawing.RectangleF rectangle)
    {
    }

    public virtual void CurveTo(System.Drawing.PointF first, System.Drawing.PointF second, System.Drawing.PointF end)
    {
    }

    public virtual void ClosePath()
    {
    }

    public virtual void SetFill(FillRule3 rule)
    {
    }

    public virtual void SetStroke(FillRule3 rule)
    {
    }

    public virtual void SetClip2(FillRule3 rule)
    {
    }

    public virtual void DrawText(string text, System.Drawing.PointF location)
    {
    }

    public virtual void DrawTextOutline(string text, System.Drawing.PointF location)
    {
    }

    public virtual void DrawBitmap(byte[] data, ImageFormat3 format, System.Drawing.RectangleF bounds)
    {
    }

    /// <summary>
    /// Gets a source information.
    /// </summary>
    /// <returns>A source information.</returns>
    public virtual string GetSourceName()
    {
        // Serves as the fallback label in ResolveLabel when no state is set.
        return string.Empty;
    }

    public virtual void Dispose7()
    {
        // Cleared first so that the next SetPageSettings reopens a stream and zeroes the depth.
        saved = false;
        // Nothing is written when no stream is open, for example in FilePerPage mode after Flush
        // has already run.
        if (GetStream() != null)
        {
            if (ResolveStateHolder().GetKind() == DrawingSurfaceWrapper<TFrame, TConfig>.ComparisonKind.SingleFile)
            {
                System.Collections.Generic.List<DomDocument> allParts = parts;
                OffsetStream output = GetStream() as OffsetStream;
                IPrintSession session = GetState();
                using (Locks.Writer.WriteParts(allParts, output, session ?? this))
                {
                }
                GetStreamSource().WriteStream(GetBaseStream());
                SetStream(null);
            }
            else if (ResolveStateHolder().GetKind() == DrawingSurfaceWrapper<TFrame, TConfig>.ComparisonKind.FilePerPage)
            {
                // Only the last recorded part is written, which needs at least one part in the
                // list; an empty list throws ArgumentOutOfRangeException.
                DomDocument lastPart = parts[parts.Count - 1];
                OffsetStream output = GetStream() as OffsetStream;
                IPrintSession session = GetState();
                using (Locks.Writer.WritePart(lastPart, output, session ?? this))
                {
                }
                GetStreamSource().WriteStream(GetBaseStream());
                SetStream(null);
            }
        }
        // The parts list is cleared in every case, including when no stream was open.
        parts.Clear();
    }

    /// <summary>
    /// Implements pattern of object disposing.
    /// </summary>
    public void Dispose()
    {
        // Calls DisposeManaged, which is empty here, and does not call Dispose7, so any pending
        // output has to be written separately.
        DisposeManaged(true);
        System.GC.SuppressFinalize(this);
    }

    protected virtual void DisposeManaged(bool disposing)
    {
    }

    private string GetOutputName()
    {
        // Falls back to a decoded default name when there is no current part or its protocol
        // matches a decoded value. Otherwise it uses the resolved href's file name without
        // extension, for example ".../report.pdf" becomes "report", and falls back again when that
        // name is empty.
        if (GetCurrentPart() == null || GetCurrentPart().Location.Protocol == StringDecoder2.GetString(1580271860))
        {
            return StringDecoder2.GetString(1580720089);
        }
        string name = System.IO.Path.GetFileNameWithoutExtension(Url.UrlExtensions.GetRawHrefOf(DomDocument.DocumentAccessors.GetResolver(GetCurrentPart())));
        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }
        return StringDecoder2.GetString(1580720089);
    }

    private DrawingSurfaceWrapper<TFrame, TConfig>.StateHolder ResolveStateHolder()
    {
        // With a state set, the mode comes from its holder; otherwise a new SingleFile holder is
        // used.
        if (GetState() != null)
            return DrawingSurfaceWrapper<TFrame, TConfig>.WrapperAccessors.ExtractHolder(GetState());
        return CreateInitialState();
    }

    private string ResolveLabel()
    {
        // Uses the wrapper's label when a state is set, otherwise GetSourceName.
        if (GetState() != null)
            return DrawingSurfaceWrapper<TFrame, TConfig>.WrapperAccessors.ExtractLabel(GetState());
        return GetSourceName();
    }

    private void ResetState()
    {
        // Without a state the session resets its own frame stack; with one, only the wrapper's
        // owner is reset and the session's frames are left as they are.
        if (GetState() == null)
        {
            ResetFrames();
            return;
        }
        DrawingSurfaceWrapper<TFrame, TConfig>.WrapperAccessors.ResetOwner(GetState());
    }

    /// <summary>
    /// Gives read-only access to the current part, the saved flag and the depth.
    /// </summary>
    internal static class SessionAccessor
    {
        public static DomDocument GetPart(RenderSession<TFrame, TConfig> session)
        {
            return session.GetCurrentPart();
        }

        public static bool IsSaved(RenderSession<TFrame, TConfig> session)
        {
            return session.saved;
        }

        public static int ReadDepth(RenderSession<TFrame, TConfig> session)
        {
            return session.GetDepth();
        }
    }

    /// <summary>
    /// The top frame is the current graphics state returned through IPrintSession.GetGraphics.
    /// </summary>
    private readonly System.Collections.Generic.Stack<TFrame> frames;
    private readonly System.Collections.Generic.List<DomDocument> parts = new System.Collections.Generic.List<DomDocument>();
    /// <summary>
    /// True once SetPageSettings has run since construction or the last Dispose7.
    /// </summary>
    private bool saved;
    private DrawingSurfaceWrapper<TFrame, TConfig> state;
    private TConfig config;
    private ContentSource2 streamSource;
    private System.IO.Stream stream;
    private int depth;
    private DomDocument currentPart;

    /// <summary>
    /// A ContentSource2 that returns the same stream for every open, ignoring name, label and
    /// index, and ignores WriteStream, so all output goes to that one stream. Dispose drops the
    /// reference without disposing the stream.
    /// </summary>
    private sealed class StreamWrapper : ContentSource2, System.IDisposable
    {
        public StreamWrapper(System.IO.Stream stream)
        {
            this.stream = stream;
        }

        public System.IO.Stream OpenRead(string name, string label)
        {
            return stream;
        }

        public System.IO.Stream OpenReadBuffered(string name, string label, int index)
        {
            return stream;
        }

        /// <summary>
        /// Notification about closing a page stream.
        /// </summary>
        public void WriteStream(System.IO.Stream closed)
        {
        }

        /// <summary>
        /// Frees resources.
        /// </summary>
        public void Dispose()
        {
            stream = null;
        }

        private System.IO.Stream stream;
    }
}
