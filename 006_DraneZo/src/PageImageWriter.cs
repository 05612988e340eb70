/*
 * Renders queued pages to raster images and keeps the encoded bytes in memory. Reset drains the
 * input queue until a -1 key or null page. With FlagFilter options every page becomes a frame of
 * one multi-page TIFF. Otherwise each page is encoded separately, and consecutive pages sharing a
 * group property go into the same inner list. Once work starts, exceptions are passed to the
 * sink's OnError and OnWorkCompleted runs in a finally block. VisitText draws text as filled and
 * stroked paths during rendering.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;

sealed internal partial class PageImageWriter : PageRenderer5, IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>
{
    /// <summary>
    /// Number of Reset runs admitted by StartWork. It is incremented under _lock.
    /// </summary>
    private volatile int _runWorkers;
    private object _lock;
    private IndexedPageQueue<ResizableBox> _in;
    private IFrameSink<ResizableBox> _out;
    private readonly ConverterBase2 _rendOptions;

    /// <summary>
    /// Holds one inner list per output file. The TIFF path adds a single entry; otherwise each page
    /// appends its bytes to its group's list.
    /// </summary>
    private List<List<byte[]>> _files;
    /// <summary>
    /// Total bytes across all collected chunks, set to zero at the start of each Reset.
    /// </summary>
    private long _length;

    public PageImageWriter(ConverterBase2 options) : this()
    {
        _rendOptions = options;
    }

    /// <summary>
    /// The nested lists are copied into jagged arrays, but the byte arrays themselves are shared by
    /// reference.
    /// </summary>
    internal byte[][][] GetChunks()
    {
        byte[][][] res = new byte[_files.Count][][];
        for (int i = 0; i < _files.Count; i++)
        {
            res[i] = new byte[_files[i].Count][];
            for (int j = 0; j < _files[i].Count; j++)
            {
                res[i][j] = _files[i][j];
            }
        }
        return res;
    }

    internal long GetByteCount()
    {
        return _length;
    }

    public IndexedPageQueue<ResizableBox> GetStore()
    {
        return _in;
    }

    public void SetStore(IndexedPageQueue<ResizableBox> value)
    {
        _in = value;
    }

    public IFrameSink<ResizableBox> GetCache()
    {
        return _out;
    }

    public void SetCache(IFrameSink<ResizableBox> value)
    {
        _out = value;
    }

    /// <summary>
    /// Because the limit is int.MaxValue, the _runWorkers &gt; GetCount() checks in StartWork can
    /// never succeed for an int counter.
    /// </summary>
    public int GetCount()
    {
        return int.MaxValue;
    }

    public void SetCount(int items)
    {
    }

    public void Reset()
    {
        // These checks run before StartWork and the try block, so a missing queue or sink throws
        // without the sink being notified.
        if (_in == null)
            throw new ArgumentException(StringTable5.Lookup(-844221309));
        if (_out == null)
            throw new ArgumentException(StringTable5.Lookup(-844221277));
        if (!StartWork())
        {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }

        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            this._length = 0;
            KeyValuePair<int, ResizableBox> data;

            // FlagFilter options select the multi-frame TIFF path. Any other options encode each
            // page in the format from _rendOptions.GetKind().
            if (_rendOptions is FlagFilter)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Bitmap image = null;
                    // The first page becomes the TIFF's master image. If the queue is already at
                    // its end, nothing is added to _files.
                    data = _in.Take();
                    if (data.Key != -1 && data.Value != null)
                        image = SaveFirstFrame(data.Value, memoryStream);

                    // Remaining pages are added as frames until the end marker, a -1 key or a null
                    // page.
                    while (image != null && (data = _in.Take()).Key != -1 && data.Value != null)
                        AddFrame(data.Value, image);

                    if (image != null)
                    {
                        // The flush must finish the multi-frame file before the stream contents
                        // are copied out.
                        CloseFrames(image);
                        image.Dispose();
                        _files.Add(new List<byte[]>());
                        _files[_files.Count - 1].Add(memoryStream.ToArray());
                        _length += memoryStream.Length;
                    }
                }
            }
            else
            {
                string lastGroup = string.Empty;
                bool firstPage = true;
                while ((data = _in.Take()).Key != -1 && data.Value != null)
                {
                    ResizableBox page = data.Value;
                    // The group property is removed before rendering. A group change starts a new
                    // list, so groups A, A, B yield lists of 2 and 1 pages, and the first page
                    // always starts one.
                    string group = page.GetProperties()[StringTable5.Lookup(-844223748)];
                    page.GetProperties().Remove(StringTable5.Lookup(-844223748));
                    if (firstPage || lastGroup != group)
                        _files.Add(new List<byte[]>());

                    byte[] bytes = ToBytes(page);
                    _files[_files.Count - 1].Add(bytes);
                    _length += bytes.Length;
                    lastGroup = group;
                    firstPage = false;
                    TraceLog.Write(string.Format(StringTable5.Lookup(-844221118), data.Key), this);
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are passed to the sink, not rethrown, and bytes collected before the
            // failure stay in _files.
            _out.OnError(ex);
        }
        finally
        {
            _out.OnWorkCompleted();
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }
    }

    /// <summary>
    /// Admits a worker by incrementing _runWorkers under _lock. The limit is checked again inside
    /// the lock, and an interrupt while waiting retries the whole attempt.
    /// </summary>
    private bool StartWork()
    {
        if (_runWorkers > GetCount())
            return false;
        while (true)
        {
            try
            {
                object lock1 = _lock;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lock1, ref lockTaken);
                    if (_runWorkers > GetCount())
                        return false;
                    _runWorkers++;
                    return true;
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(lock1);
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    public override void VisitText(TextElement text)
    {
        // Text with a font size below 0.1 is skipped before any state is pushed.
        if (text.GetFont().GetSize() < 0.1f)
            return;
        PushState(text);
        Brush brush = HasVisibleFill(text.GetFill()) ? BrushFactory.CreateBrush(text.GetFill(), true) : null;
        Pen pen = text.GetStroke() != null && HasVisibleFill(text.GetStroke().GetFill()) ? PenFactory.CreatePen(text.GetStroke(), null) : null;
        // Bold is simulated by stroking. With only a fill, a pen is built from the brush with
        // width 0.4 + 0.01 × size, so 12 pt gives 0.52. An existing stroke pen is widened by 0.01
        // × size instead.
        if ((text.GetFont().GetStyle() & FontStyle.Bold) == FontStyle.Bold)
        {
            if (pen != null || brush != null)
            {
                if (pen == null && brush != null)
                    pen = new Pen(brush, 0.4f + 0.01f * text.GetFont().GetSize());
                else if (pen != null)
                    pen.Width += 0.01f * text.GetFont().GetSize();
            }
        }
        PathElement path = text.GetPath(true);
        // One GraphicsPath is built and used for the fill and then the stroke, so the outline is
        // drawn over the fill.
        using (BoundsCalculator3 calculator = new BoundsCalculator3())
        {
            path.Accept(calculator);
            if (brush != null)
                FillGraphicsPath(brush, calculator.GetGraphicsPath());
            if (pen != null)
                DrawGraphicsPath(pen, calculator.GetGraphicsPath());
        }
        if (pen != null)
            pen.Dispose();
        if (brush != null)
            brush.Dispose();
        PopState(text);
    }

    private Bitmap SaveFirstFrame(ResizableBox page, Stream stream)
    {
        // The bitmap stays alive as the master image that later frames are added to. Reset
        // disposes it after the flush.
        Bitmap image = RenderPage(page).GetBitmap();
        ImageCodecInfo tiffCodecInfo = BrushFactory3.FindImageCodec(ImageFormat.Tiff);
        EncoderParameters encoderParameters = new EncoderParameters(2);
        // The master frame is saved with LZW compression and the MultiFrame flag, while added
        // frames use no compression.
        encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionLZW);
        encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
        image.Save(stream, tiffCodecInfo, encoderParameters);
        return image;
    }

    private void AddFrame(ResizableBox page, Bitmap image)
    {
        EncoderParameters encoderParameters = new EncoderParameters(2);
        encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionNone);
        encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
        // Each added frame's canvas is disposed right after its bitmap is appended.
        using (RasterCanvas canvas = RenderPage(page))
        {
            image.SaveAdd(canvas.GetBitmap(), encoderParameters);
        }
    }

    private void CloseFrames(Bitmap image)
    {
        EncoderParameters encoderParameters = new EncoderParameters(1);
        encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
        image.SaveAdd(encoderParameters);
    }

    internal byte[] ToBytes(ResizableBox page)
    {
        using (MemoryStream memoryStream = RenderToStream(page))
        {
            return memoryStream.ToArray();
        }
    }

    private MemoryStream RenderToStream(ResizableBox page)
    {
        using (RasterCanvas canvas = RenderPage(page))
        {
            // The stream outlives the canvas and is returned to ToBytes, which disposes it after
            // copying its contents.
            MemoryStream memoryStream = new MemoryStream();
            canvas.Save(memoryStream, _rendOptions.GetKind());
            return memoryStream;
        }
    }

    private RasterCanvas RenderPage(ResizableBox page)
    {
        float resolution = _rendOptions.GetResolution();
        // Page sizes are in points at 72 per inch, so 612 × 792 at 150 dpi gives 1275 × 1650
        // pixels.
        int width = (int)(page.GetWidth() * resolution / 72f);
        int height = (int)(page.GetHeight() * resolution / 72f);
        Size size = _rendOptions.GetPageSize();
        // A non-empty configured page size replaces the computed pixel size, and the graphics is
        // scaled so the page fills it. For example, a width of 1275 into 850 scales by about
        // 0.667.
        RasterCanvas canvas = new RasterCanvas(size.IsEmpty ? width : size.Width, size.IsEmpty ? height : size.Height, resolution, resolution);
        using (GraphicsScope scope = new GraphicsScope(canvas))
        {
            scope.GetGraphics().SmoothingMode = _rendOptions.GetSmoothingMode();
            scope.GetGraphics().TextRenderingHint = _rendOptions.GetTextRenderingHint();
            scope.GetGraphics().InterpolationMode = _rendOptions.GetInterpolationMode();
            if (!size.IsEmpty)
                scope.GetGraphics().ScaleTransform((float)size.Width / width, (float)size.Height / height);
            Render(page, scope.GetGraphics(), null);
        }
        return canvas;
    }

    public override void Dispose()
    {
        base.Dispose();
        // Clearing _files drops the collected chunks, so GetChunks called afterwards returns an
        // empty array.
        _files.Clear();
    }
}
