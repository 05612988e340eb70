/*
 * Collects drawing commands for one or more pages and turns the finished pages into encoded image
 * bytes. Nearly every drawing, pen, brush, clip and state call is passed straight to a
 * GraphicsRecorder2, which holds the actual drawing state. When FormatArrayComplete runs, the
 * pages the recorder has collected are drawn onto raster canvases and saved into a nested list of
 * byte arrays. That list backs GetEncodedPages and GetVersion. The same pages can instead be saved
 * as one multi-page TIFF when the save format is an enabled FlagFilter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class PageRenderer9 : DrawingElement, IPlayable, IBorderSettings
{
    #region Constructors

    /// <summary>
    /// Starts with an empty size, so pages rendered later take their pixel size from their own
    /// width and height and not from a fixed canvas.
    /// </summary>
    public PageRenderer9()
    {
        this.graphicsState = new GraphicsRecorder2();
        this.Dimensions = Size.Empty;
        // Pushes the starting size into the recorder so that the recorder and the Dimensions
        // property begin with the same value.
        this.graphicsState.SetDimensions(this.Dimensions);
    }

    public PageRenderer9(Size size)
    {
        this.graphicsState = new GraphicsRecorder2();
        this.Dimensions = size;
        this.graphicsState.SetDimensions(this.Dimensions);
    }

    /// <summary>
    /// Builds the copy's recorder from the source recorder, but assigns the encoded-page list by
    /// reference. The copy and the source therefore share one list, and encoding on either one
    /// replaces the pages both of them see.
    /// </summary>
    internal PageRenderer9(PageRenderer9 observer)
        : base(observer)
    {
        this.graphicsState = new GraphicsRecorder2(observer.graphicsState);
        this.pages = observer.pages;
    }

    #endregion

    /// <summary>
    /// This member and most of the accessors below only forward to the recorder; this class keeps
    /// no drawing state of its own.
    /// </summary>
    internal override void Clear()
    {
        this.graphicsState.Clear();
    }

    internal override void SetClip(CanvasState clip)
    {
        base.SetClip(clip);
        this.graphicsState.SetClip(clip);
    }

    internal override Size GetDimensions()
    {
        return this.graphicsState.GetDimensions();
    }

    /// <summary>
    /// Only the recorder's size changes here. FormatArrayComplete passes the Dimensions property,
    /// not this value, to EncodePages.
    /// </summary>
    internal override void SetDimensions(Size size)
    {
        this.graphicsState.SetDimensions(size);
    }

    internal override Color GetTint()
    {
        return this.graphicsState.GetTint();
    }

    internal override void SetTint(Color color)
    {
        this.graphicsState.SetTint(color);
    }

    internal override float GetScale()
    {
        return this.graphicsState.GetScale();
    }

    internal override void SetScale(float scale)
    {
        this.graphicsState.SetScale(scale);
    }

    internal override Pen GetOutlinePen()
    {
        return this.graphicsState.GetOutlinePen();
    }

    internal override void SetOutlinePen(Pen pen)
    {
        this.graphicsState.SetOutlinePen(pen);
    }

    internal override Brush GetFill()
    {
        return this.graphicsState.GetFill();
    }

    internal override void SetFill(Brush brush)
    {
        this.graphicsState.SetFill(brush);
    }

    internal override Brush GetBackground()
    {
        return this.graphicsState.GetBackground();
    }

    internal override void SetBackground(Brush brush)
    {
        this.graphicsState.SetBackground(brush);
    }

    internal override ClipRegion2 GetEffect()
    {
        return this.graphicsState.GetEffect();
    }

    internal override void SetEffect(ClipRegion2 effect)
    {
        this.graphicsState.SetEffect(effect);
    }

    /// <summary>
    /// Builds new outer and inner arrays, but each byte array is the same reference stored in the
    /// page list. For example, groups of 3 and 1 encoded pages give result[0].Length == 3 and
    /// result[1].Length == 1.
    /// </summary>
    public byte[][][] GetEncodedPages()
    {
        byte[][][] result = new byte[this.pages.Count][][];
        for (int i = 0; i < this.pages.Count; i++)
        {
            result[i] = new byte[this.pages[i].Count][];
            for (int j = 0; j < this.pages[i].Count; j++)
            {
                result[i][j] = this.pages[i][j];
            }
        }
        return result;
    }

    internal override void FormatArrayStarted()
    {
        this.graphicsState.FormatArrayStarted();
    }

    /// <summary>
    /// The recorder must finish its format array before its pages are read. Encoding runs only when
    /// the recorder returns a page list. Clip must be a ConverterBase2, or the cast throws
    /// InvalidCastException.
    /// </summary>
    internal override void FormatArrayComplete()
    {
        this.graphicsState.FormatArrayComplete();
        if (this.graphicsState.GetPages() != null)
        {
            EncodePages(this.graphicsState.GetPages(), this.pages, (ConverterBase2)(object)this.Clip, this.Dimensions);
        }
    }

    internal override void EndClip()
    {
        this.graphicsState.EndClip();
    }

    public void Finish()
    {
        this.graphicsState.Finish();
    }

    public bool StartRun(string name)
    {
        return this.graphicsState.StartRun(name);
    }

    public bool StartRun(float x, float y)
    {
        return this.graphicsState.StartRun(x, y);
    }

    public void FinishLine()
    {
        this.graphicsState.FinishLine();
    }

    /// <summary>
    /// The settings object must be a PageRenderer9, or the cast throws InvalidCastException. Only
    /// recorder state is copied, and the encoded pages are left as they are.
    /// </summary>
    public void CopyStateFrom(IBorderSettings settings)
    {
        this.graphicsState.CopyStateFrom(((PageRenderer9)settings).graphicsState);
    }

    public int GetDepth()
    {
        return this.graphicsState.GetDepth();
    }

    public int GetCount()
    {
        return this.graphicsState.GetCount();
    }

    public void Rewind()
    {
        this.graphicsState.Rewind();
    }

    public void Advance()
    {
        this.graphicsState.Advance();
    }

    /// <summary>
    /// The copy is built before PushState, so the copy's recorder comes from the state as it was
    /// before the push.
    /// </summary>
    internal override DrawingElement Duplicate()
    {
        PageRenderer9 copy = new PageRenderer9(this);
        this.graphicsState.PushState();
        return copy;
    }

    internal override void BeginClip()
    {
        this.graphicsState.PopState2();
    }

    internal override void ApplyPath(Matrix matrix, GraphicsPath path)
    {
        this.graphicsState.ApplyPath(matrix, path);
    }

    internal override Matrix CreateMatrix()
    {
        return this.graphicsState.CreateMatrix();
    }

    internal override void ApplyMatrix(Matrix matrix)
    {
        this.graphicsState.ApplyMatrix(matrix);
    }

    internal override void AppendMatrix(Matrix matrix)
    {
        this.graphicsState.AppendMatrix(matrix);
    }

    internal override void MoveTo(double x, double y)
    {
        this.graphicsState.MoveTo(x, y);
    }

    internal override void Rotate(double angle)
    {
        this.graphicsState.Rotate(angle);
    }

    internal override void LineTo(double x, double y)
    {
        this.graphicsState.LineTo(x, y);
    }

    internal override void DrawCurveStart(double cx, double cy)
    {
        this.graphicsState.DrawCurveStart(cx, cy);
    }

    internal override void AddPath(GraphicsPath path)
    {
        this.graphicsState.AddPath(path);
    }

    #region Pen Properities

    internal override void SetPenWidth(float width)
    {
        this.graphicsState.SetPenWidth(width);
    }

    internal override void SetLineCap(LineCap lineCap)
    {
        this.graphicsState.SetLineCap(lineCap);
    }

    internal override void SetLineJoin(LineJoin lineJoin)
    {
        this.graphicsState.SetLineJoin(lineJoin);
    }

    internal override void SetMiterLimit(float limit)
    {
        this.graphicsState.SetMiterLimit(limit);
    }

    internal override void SetDashPattern(double[] array, double dashPhase, DashCap dashCap, float dashLenght)
    {
        this.graphicsState.SetDashPattern(array, dashPhase, dashCap, dashLenght);
    }

    #endregion

    #region Brush Properities

    internal override void ApplyBrush(SolidBrush brush)
    {
        this.graphicsState.ApplyBrush(brush);
    }
    internal override void ApplyBrush(LinearGradientBrush brush)
    {
        this.graphicsState.ApplyBrush(brush);
    }
    internal override void ApplyBrush(TextureBrush brush)
    {
        this.graphicsState.ApplyBrush(brush);
    }
    internal override void ApplyBrush(Brush brush)
    {
        this.graphicsState.ApplyBrush(brush);
    }

    #endregion

    internal override void DrawPath(GraphicsPath path)
    {
        this.graphicsState.DrawPath(path);
    }

    internal override void FillPath(GraphicsPath path)
    {
        this.graphicsState.FillPath(path);
    }

    #region Text

    /// <summary>
    /// Measures the string's width through the effect and then draws it with no mesh and the flag
    /// off.
    /// </summary>
    internal override void DrawText(string value, double x, double y)
    {
        this.DrawText(value, x, y, this.GetEffect().GetEffect().Measure(value), null, false);
    }

    internal override void DrawText(string value, double x, double y, double width, MeshData mesh, bool flag = false)
    {
        this.graphicsState.DrawText(value, x, y, width, mesh, flag);
    }

    #endregion

    /// <summary>
    /// Adds up the byte length of every encoded page, so the value changes whenever an encoding
    /// gives output of a different size. For example, groups [[100, 50], [20]] give 170, and an
    /// empty list gives 0.
    /// </summary>
    internal override long GetVersion()
    {
        if (this.pages.Count == 0)
            return 0;
        long output = 0;

        for (int i = 0; i < this.pages.Count; i++)
        {
            for (int j = 0; j < this.pages[i].Count; j++)
            {
                output += this.pages[i][j].Length;
            }
        }
        return output;
    }

    #region Toolking

    /// <summary>
    /// Always clears the output list first, so earlier results are replaced and never merged.
    /// Without TIFF mode, each group gives one inner list with one encoded byte array per item, in
    /// the same order.
    /// </summary>
    internal static void EncodePages(List<List<ResizableBox>> imagesToDraw, List<List<byte[]>> pages, ConverterBase2 saveFormat, Size canvasSize)
    {
        pages.Clear();
        FlagFilter filter = saveFormat as FlagFilter;
        if (filter != null && filter.IsEnabled())
        {
            SaveMultiPageTiff(imagesToDraw, pages, saveFormat, canvasSize);
            return;
        }

        for (int i = 0; i < imagesToDraw.Count; i++)
        {
            pages.Add(new List<byte[]>());
            for (int j = 0; j < imagesToDraw[i].Count; j++)
            {
                pages[pages.Count - 1].Add(EncodePage(imagesToDraw[i][j], saveFormat, canvasSize));
            }
        }
    }

    /// <summary>
    /// Renders every item of every group into a single TIFF stream and stores it as one group
    /// holding one byte array. For example, groups of 2 and 3 items give one array with 5 frames.
    /// With no groups, it returns and the list stays empty. The first group must hold at least one
    /// item, because item [0][0] is read without a check.
    /// </summary>
    private static void SaveMultiPageTiff(List<List<ResizableBox>> imagesToDraw, List<List<byte[]>> pages, ConverterBase2 saveFormat, Size canvasSize)
    {
        ImageCodecInfo tiffCodec;
        EncoderParameters encoderParameters;
        int pageIndex;

        if (imagesToDraw.Count == 0)
        {
            return;
        }

        using (MemoryStream tiffStream = new MemoryStream())
        {
            // The first item becomes the bitmap that starts the multi-frame file. Every later
            // frame is appended to this same bitmap, so it must stay open until LastFrame is
            // written.
            using (RasterCanvas firstPage = RenderPage(imagesToDraw[0][0], saveFormat, canvasSize))
            using (Bitmap tiffImage = firstPage.ToBitmap())
            {
                tiffCodec = BrushFactory3.FindImageCodec(ImageFormat.Tiff);

                encoderParameters = new EncoderParameters(2);
                // The first frame is saved with LZW compression and the MultiFrame flag, which
                // leaves the TIFF open for further frames.
                encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionLZW);
                encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                tiffImage.Save(tiffStream, tiffCodec, encoderParameters);

                for (pageIndex = 0; pageIndex < imagesToDraw.Count; pageIndex++)
                {
                    // Item 0 of group 0 has already been written as the first frame, so the loop
                    // starts at index 1 for that group only.
                    for (int itemIndex = pageIndex == 0 ? 1 : 0; itemIndex < imagesToDraw[pageIndex].Count; itemIndex++)
                    {
                        AddTiffPage(imagesToDraw[pageIndex][itemIndex], saveFormat, canvasSize, tiffImage);
                    }
                }

                // The LastFrame flag closes the multi-frame file. The stream is copied out only
                // after this, so the bytes hold a complete TIFF.
                EncoderParameter lastFrameParameter = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.LastFrame);
                encoderParameters = new EncoderParameters(1);
                encoderParameters.Param[0] = lastFrameParameter;
                tiffImage.SaveAdd(encoderParameters);

                pages.Add(new List<byte[]>());
                pages[pages.Count - 1].Add(tiffStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Each appended frame is saved as a new page with no compression, unlike the LZW first frame.
    /// The rendered canvas is disposed once its bitmap has been added.
    /// </summary>
    private static void AddTiffPage(ResizableBox image, ConverterBase2 saveFormat, Size canvasSize, Bitmap tiffImage)
    {
        EncoderParameters encoderParameters = new EncoderParameters(2);
        EncoderParameter frameDimensionParameter = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
        EncoderParameter compressionParameter = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionNone);

        encoderParameters.Param[0] = compressionParameter;
        encoderParameters.Param[1] = frameDimensionParameter;

        using (RasterCanvas pageImage = RenderPage(image, saveFormat, canvasSize))
        {
            tiffImage.SaveAdd(pageImage.ToBitmap(), encoderParameters);
        }
    }

    /// <summary>
    /// The memory stream is disposed here after its bytes are copied, so the caller keeps only the
    /// array.
    /// </summary>
    private static byte[] EncodePage(ResizableBox image, ConverterBase2 saveFormat, Size canvasSize)
    {
        using (MemoryStream memoryStream = RenderPageToMemoryStream(image, saveFormat, canvasSize))
        {
            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// The canvas is disposed after saving, but the returned stream stays open and belongs to the
    /// caller. The image format comes from the save format's kind.
    /// </summary>
    private static MemoryStream RenderPageToMemoryStream(ResizableBox image, ConverterBase2 saveFormat, Size canvasSize)
    {
        using (RasterCanvas renderedImage = RenderPage(image, saveFormat, canvasSize))
        {
            MemoryStream outputStream = new MemoryStream();
            renderedImage.Save(outputStream, saveFormat.GetKind());
            return outputStream;
        }
    }

    /// <summary>
    /// Returns an undisposed canvas, and the caller must dispose it. The graphics scope is disposed
    /// before the return, so the canvas holds the finished drawing.
    /// </summary>
    private static RasterCanvas RenderPage(ResizableBox image, ConverterBase2 saveFormat, Size canvasSize)
    {
        float scaleFactor = saveFormat.GetRenderingScale();
        // Pixel size is the item's size times the rendering scale, divided by 72 and then
        // truncated. For example, a width of 612 at a scale of 150 gives 1275.
        int rawImageWidth = (int)(image.GetWidth() * scaleFactor / 72f);
        int rawImageHeight = (int)(image.GetHeight() * scaleFactor / 72f);

        // A non-empty canvas size overrides the computed size for both axes. With an empty canvas
        // size, the computed size is used unchanged.
        int outputWidth = canvasSize.IsEmpty ? rawImageWidth : canvasSize.Width;
        int outputHeight = canvasSize.IsEmpty ? rawImageHeight : canvasSize.Height;

        RasterCanvas renderedImage = new RasterCanvas(outputWidth, outputHeight, scaleFactor, scaleFactor);
        using (GraphicsScope scope = new GraphicsScope(renderedImage))
        {
            scope.GetGraphics().SmoothingMode = saveFormat.GetSmoothingMode();
            scope.GetGraphics().TextRenderingHint = saveFormat.GetTextRenderingHint();
            scope.GetGraphics().InterpolationMode = saveFormat.GetInterpolationMode();

            if (!canvasSize.IsEmpty)
            {
                // Stretches the drawing to fill the fixed canvas. For example, an 800-pixel canvas
                // with a computed width of 1275 scales x by about 0.627.
                scope.GetGraphics().ScaleTransform((float)canvasSize.Width / rawImageWidth, (float)canvasSize.Height / rawImageHeight);
            }

            // Quality settings and the scale transform are applied before rendering, so they
            // affect everything the page draws.
            new PageImageWriter().Render(image, scope.GetGraphics(), null);
            return renderedImage;
        }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Receives almost every call this class forwards, and holds the pages that are encoded after
    /// FormatArrayComplete.
    /// </summary>
    private GraphicsRecorder2 graphicsState;
    /// <summary>
    /// One inner list per page group, each holding encoded image bytes. This list is replaced on
    /// each encoding and may be shared with copies made through the copy constructor.
    /// </summary>
    private List<List<byte[]>> pages = new List<List<byte[]>>();

    #endregion
}
