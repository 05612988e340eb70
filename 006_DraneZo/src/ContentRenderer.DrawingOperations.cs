/*
 * Abstract renderer base that keeps a stack of stroke states and sends output to streams obtained
 * from an IStreamProvider2. In SingleStream mode, the default from CreateModeHolder, the first
 * AttachDocument after a Flush opens one stream and every attached document is collected in
 * sources. Flush then runs ScopeFactory.aeix over them all before closing that stream. In
 * StreamPerPage mode each BeginPage opens a stream, and EndPage runs ScopeFactory.aeiw for the
 * current source and closes it. The expected order is: attach a document, begin and end pages,
 * then flush.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Defines operations for graphics operations/instructions.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.aiul)]
internal abstract partial class ContentRenderer<T0, T1> : RenderBase, IGraphicsCanvas2, IDisposable
    where T0 : StrokeStyle, new()
    where T1 : ChangeResult
{
    /// <summary>
    /// Empty until ResetState pushes the base state, so PeekState and BeginPath throw from Stack if
    /// called before the first AttachDocument.
    /// </summary>
    private readonly Stack<T0> stateStack;
    /// <summary>
    /// Set by the first AttachDocument and cleared by Flush. While set, later attachments neither
    /// open a new single stream nor reset the page index.
    /// </summary>
    private bool initialized;
    private T1 context;
    private IStreamProvider2 streamProvider;
    private Stream outputStream;
    private int pageIndex;
    private Document3 currentSource;
    /// <summary>
    /// Every document attached since the last Flush, in attach order. Flush hands them all to aeix
    /// or uses the last one, then clears the list.
    /// </summary>
    private readonly List<Document3> sources = new List<Document3>();

    protected ContentRenderer(T1 context, IStreamProvider2 streamProvider)
    {
        stateStack = new Stack<T0>();
        SetContext((T1)ChangeResult.cso.aucf(context));
        SetStreamProvider(streamProvider);
    }

    protected abstract string GetResourceName();
    public abstract bool IsElementVisible(Element2 element, System.Drawing.RectangleF bounds);
    public abstract void Clip(Element2 element);
    public abstract void ClearPath();
    public abstract void MoveTo(System.Drawing.PointF point);
    public abstract void LineTo(System.Drawing.PointF point);
    public abstract void AddRectangle(System.Drawing.RectangleF rectangle);
    public abstract void CurveTo(System.Drawing.PointF point1, System.Drawing.PointF point2, System.Drawing.PointF point3);
    public abstract void CloseFigure();
    public abstract void SetFillMode(FillMode fillMode);
    public abstract void FillWithMode(FillMode fillMode);
    public abstract void ClipWithMode(FillMode fillMode);
    public abstract void DrawText(string text, System.Drawing.PointF origin);
    public abstract void DrawTextOutline(string text, System.Drawing.PointF origin);
    public abstract void DrawImageData(byte[] data, ImageFormat2 format, System.Drawing.RectangleF bounds);

    protected virtual void ResetState()
    {
        stateStack.Clear();
        stateStack.Push(new T0());
    }

    public T1 GetContext()
    {
        return context;
    }

    private void SetContext(T1 value)
    {
        context = value;
    }

    /// <summary>
    /// The methods that branch on mode call this afresh each time, so they agree only while an
    /// override returns the same mode on every call.
    /// </summary>
    protected virtual RenderModeHolder CreateModeHolder()
    {
        var holder = new RenderModeHolder();
        holder.SetMode(RenderMode.SingleStream);
        return holder;
    }

    ChangeResult IGraphicsCanvas2.GetCurrentState()
    {
        return (ChangeResult)GetContext();
    }

    public T0 PeekState()
    {
        return stateStack.Peek();
    }

    StrokeStyle IGraphicsCanvas2.GetBrushState()
    {
        return (StrokeStyle)PeekState();
    }

    protected IStreamProvider2 GetStreamProvider()
    {
        return streamProvider;
    }

    private void SetStreamProvider(IStreamProvider2 value)
    {
        streamProvider = value;
    }

    protected Stream GetOutputStream()
    {
        return outputStream;
    }

    private void SetOutputStream(Stream stream)
    {
        // Every non-null stream is wrapped, so outputStream is always either a StreamWrapper or
        // null.
        outputStream = stream == null ? null : new StreamWrapper(stream);
    }

    internal Stream GetBufferedStream()
    {
        StreamWrapper wrapper;
        // Since SetOutputStream always wraps, the fallback branch only returns null, when no
        // stream is open.
        return (wrapper = outputStream as StreamWrapper) != null ? wrapper.cpbiuiFDctUJr1lwmPMJuJWMFQDml() : outputStream;
    }

    public virtual void BeginPath()
    {
        // The copy lets changes made inside the path be dropped by ClosePath without touching the
        // outer state.
        stateStack.Push((T0)stateStack.Peek().CloneStyle());
    }

    public virtual void ClosePath()
    {
        // The base state pushed by ResetState is never popped, so an unmatched ClosePath is
        // ignored.
        if (stateStack.Count > 1)
        {
            var state = stateStack.Pop();
        }
    }

    protected internal int GetPageIndex()
    {
        return pageIndex;
    }

    protected internal void SetPageIndex(int value)
    {
        pageIndex = value;
    }

    internal Document3 GetCurrentSource()
    {
        return currentSource;
    }

    internal void SetCurrentSource(Document3 source)
    {
        currentSource = source;
    }

    public virtual void AttachDocument(Document3 document)
    {
        // Each document starts from a single fresh default state, discarding any states left open.
        ResetState();
        SetCurrentSource(document);
        sources.Add(GetCurrentSource());
        if (CreateModeHolder().GetMode() == RenderMode.SingleStream)
        {
            if (!initialized)
            {
                // The stream is named from the first document of the batch, because
                // GetBaseFileName reads the source set just above.
                SetOutputStream(GetStreamProvider().OpenStream(GetBaseFileName(), GetResourceName()));
            }
        }
        if (!initialized)
        {
            SetPageIndex(0);
            initialized = true;
        }
    }

    public virtual void SaveState()
    {
        // Clears only the current source. A later BeginPage in StreamPerPage mode needs a source
        // again, since GetBaseFileName dereferences it.
        SetCurrentSource(null);
    }

    public virtual void BeginPage(System.Drawing.SizeF size)
    {
        int index = GetPageIndex();
        // The index is advanced before the stream is opened, so the first page after
        // AttachDocument opens with index 1.
        SetPageIndex(index + 1);
        if (CreateModeHolder().GetMode() == RenderMode.StreamPerPage)
        {
            bool singlePage = false;
            var flags = RenderBase.nud.dmdg(this);
            if (flags.ContainsKey(RenderFlag.PageCount))
            {
                if (flags.ContainsKey(RenderFlag.PageNumber))
                {
                    // Only a one-page job showing page 1 (PageCount and PageNumber both 1) gets
                    // the unindexed name. If either flag is missing, the indexed overload is used.
                    // Both values are unboxed as int, so they must be stored as int.
                    singlePage = ((int)flags[RenderFlag.PageCount] == 1 &&
                         (int)flags[RenderFlag.PageNumber] == 1);
                }
            }
            SetOutputStream(singlePage ? GetStreamProvider().OpenStream(GetBaseFileName(), GetResourceName()) : GetStreamProvider().OpenStream(GetBaseFileName(), GetResourceName(), GetPageIndex()));
        }
    }

    public virtual void EndPage()
    {
        if (CreateModeHolder().GetMode() == RenderMode.StreamPerPage)
        {
            // The using body is empty, so the work is whatever aeiw and the Dispose of its result
            // do. That work runs before the wrapped stream is closed.
            using (ScopeFactoryHost.ScopeFactory.aeiw(GetCurrentSource(), GetOutputStream() as StreamWrapper, this))
            {
            }
            GetStreamProvider().CloseStream(GetBufferedStream());
            SetOutputStream(null);
        }
    }

    public virtual void Flush()
    {

        // Cleared first, so the next AttachDocument opens a fresh stream and restarts page
        // numbering even when nothing was open.
        initialized = false;
        if (GetOutputStream() != null)
        {
            if (CreateModeHolder().GetMode() == RenderMode.SingleStream)
            {
                using (ScopeFactoryHost.ScopeFactory.aeix(sources, GetOutputStream() as StreamWrapper, this))
                {
                }
                GetStreamProvider().CloseStream(GetBufferedStream());
                SetOutputStream(null);
            }
            else if (CreateModeHolder().GetMode() == RenderMode.StreamPerPage)
            {
                // Reached only when a page was begun without EndPage; that page's stream is
                // finished using the last attached document.
                using (ScopeFactoryHost.ScopeFactory.aeiw(sources[sources.Count - 1], GetOutputStream() as StreamWrapper, this))
                {
                }
                GetStreamProvider().CloseStream(GetBufferedStream());
                SetOutputStream(null);
            }
        }
        sources.Clear();
    }

    private string GetBaseFileName()
    {
        // A source whose protocol matches this table entry gets a fixed name. Otherwise the name
        // is the file part, without extension, of the path derived from the source, falling back
        // to the same fixed name when that part is empty.
        if (GetCurrentSource().Location.Protocol == StringTable.bjbg(391159437))
        {
            return StringTable.bjbg(391543231);
        }
        string str = Path.GetFileNameWithoutExtension(IPattern.FileNameHelper.dlul(Document3.DocumentHelper.euqc(GetCurrentSource())));
        if (!string.IsNullOrEmpty(str))
        {
            return str;
        }
        return StringTable.bjbg(391543231);
    }

    public void Dispose()
    {
        DisposeResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Empty in the base, so Dispose releases nothing unless a subclass overrides this.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
    }

    /// <summary>
    /// Returns the one stream it was given for every open request, whatever the name, extension or
    /// index. Its CloseStream does nothing, so the stream stays open and the caller that supplied
    /// it keeps ownership. Dispose only drops the reference.
    /// </summary>
    private sealed class StreamProvider : IStreamProvider2, IDisposable
    {
        private Stream stream;

        public StreamProvider(Stream stream)
        {
            this.stream = stream;
        }

        public Stream OpenStream(string name, string extension)
        {
            return stream;
        }

        public Stream OpenStream(string name, string extension, int index)
        {
            return stream;
        }

        public void CloseStream(Stream target)
        {
        }

        public void Dispose()
        {
            stream = null;
        }
    }

    /// <summary>
    /// Gives code outside the instance read access to the current source, the initialized flag and
    /// the page index.
    /// </summary>
    internal static class RendererAccessor
    {
        public static Document3 GetSource(ContentRenderer<T0, T1> renderer)
        {
            return renderer.GetCurrentSource();
        }

        public static bool IsInitialized(ContentRenderer<T0, T1> renderer)
        {
            return renderer.initialized;
        }

        public static int GetPageIndex(ContentRenderer<T0, T1> renderer)
        {
            return renderer.GetPageIndex();
        }
    }

    [ComVisible(CompatibilityLevel.aiul)]
    public sealed class RenderModeHolder
    {
        private RenderMode mode;

        public RenderMode GetMode()
        {
            return mode;
        }

        public void SetMode(RenderMode value)
        {
            mode = value;
        }
    }
}
