/*
 * Adapts a PageCanvas to the DrawingElement drawing contract and turns the canvas's finished pages
 * into encoded bytes. Nearly every drawing, state and property call is passed unchanged to the
 * canvas held in settings, so the canvas owns all drawing state. When End runs, the collected
 * pages are handled in one of two ways. If SetCompressed(true) was called earlier,
 * PostprocessPages writes them together into one stream. Otherwise PostprocessAndSave and
 * SaveOnePage encode one image per page in the chosen ImageFormat. The byte arrays are stored in
 * model.Chunks, which GetPages returns and GetVersion measures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImageRenderDevice : DrawingElement, IBorderSettings
{
    /// <summary>
    /// Full name of the PageCanvas type, used as a prefix when building FullNameKey and
    /// AssemblyKey.
    /// </summary>
    private static readonly string classType;
    public static readonly string TransparentKey;
    public static readonly string OpaqueKey;
    public static readonly string BackgroundKey;
    public static readonly string ResolutionKey;
    public static readonly string CompressionKey;
    public static readonly string QualityKey;
    public static readonly string EmbedFontsKey;
    public static readonly string TaggedKey;
    public static readonly string FullNameKey;
    public static readonly string AssemblyKey;
    public static readonly string VersionKey;
    /// <summary>
    /// Shared by every instance. InitData copies it into each new canvas, so a change here affects
    /// devices created later.
    /// </summary>
    private static readonly SettingsStore defaultOptions;
    private PageCanvas settings;
    /// <summary>
    /// Defaults to PNG. The format decides both the defaults InitData applies and the encoding path
    /// End takes.
    /// </summary>
    private System.Drawing.Imaging.ImageFormat saveFormat = System.Drawing.Imaging.ImageFormat.Png;
    /// <summary>
    /// Holds the output chunks. Chunks stays null until an End call finds at least one page.
    /// </summary>
    private ByteTable model = new ByteTable();
    /// <summary>
    /// Requested output pixel size. It is empty by default, and then SaveOnePage uses each page's
    /// own rounded size.
    /// </summary>
    private Size size;
    /// <summary>
    /// Set only through SetCompressed. When true, End writes all pages as a single chunk instead of
    /// one image per page.
    /// </summary>
    private bool combinedStreams;

    /// <summary>
    /// Resolves the key names once and builds the shared defaults: transparent on, opaque off, gray
    /// background, and the embed-fonts, tagged, full-name and assembly flags all true.
    /// </summary>
    static ImageRenderDevice()
    {
        classType = typeof(PageCanvas).FullName;
        TransparentKey = StringTable5.Lookup(-845046280);
        OpaqueKey = StringTable5.Lookup(-844740068);
        BackgroundKey = StringTable5.Lookup(-845046378);
        ResolutionKey = StringTable5.Lookup(-845046368);
        CompressionKey = StringTable5.Lookup(-845046351);
        QualityKey = StringTable5.Lookup(-845046193);
        EmbedFontsKey = StringTable5.Lookup(-845046179);
        TaggedKey = StringTable5.Lookup(-845046163);
        // These two keys are prefixed with the canvas type's full name, so their text differs from
        // the plain keys above.
        FullNameKey = classType + StringTable5.Lookup(-845046148);
        AssemblyKey = classType + StringTable5.Lookup(-845046249);
        VersionKey = StringTable5.Lookup(-845046236);
        defaultOptions = new SettingsStore();
        defaultOptions.SetBool(TransparentKey, true);
        defaultOptions.SetBool(OpaqueKey, false);
        defaultOptions.SetColor(BackgroundKey, Color.Gray);
        defaultOptions.SetString(ResolutionKey, StringTable5.Lookup(-845045892));
        defaultOptions.SetColor(CompressionKey, ColorConverter2.FromName(StringTable5.Lookup(-845046013)));
        defaultOptions.SetString(QualityKey, StringTable5.Lookup(-845046008));
        defaultOptions.SetBool(EmbedFontsKey, true);
        defaultOptions.SetBool(TaggedKey, true);
        defaultOptions.SetBool(FullNameKey, true);
        defaultOptions.SetBool(AssemblyKey, true);
    }

    /// <summary>
    /// Uses the PNG format and an empty size, so every page is later encoded at its own rounded
    /// size.
    /// </summary>
    public ImageRenderDevice()
    {
        this.settings = new PageCanvas();
        this.InitData();
    }

    public ImageRenderDevice(Size size)
    {
        this.settings = new PageCanvas(Dimensions);
        this.size = size;
        this.InitData();
    }

    /// <summary>
    /// saveFormat is assigned before InitData because InitData reads it to choose between the
    /// transparent and opaque defaults.
    /// </summary>
    public ImageRenderDevice(System.Drawing.Imaging.ImageFormat saveFormat)
    {
        this.settings = new PageCanvas(Dimensions);
        this.saveFormat = saveFormat;
        this.InitData();
    }

    public ImageRenderDevice(Size size, System.Drawing.Imaging.ImageFormat saveFormat)
    {
        this.settings = new PageCanvas(Dimensions);
        this.saveFormat = saveFormat;
        this.size = size;
        this.InitData();
    }

    /// <summary>
    /// Takes the source's canvas state, model, format, size and output mode. It does not call
    /// InitData, so the defaults are not applied again over the copied state.
    /// </summary>
    internal ImageRenderDevice(ImageRenderDevice device, bool fullCopy)
    {
        this.settings = new PageCanvas(device.settings, true);
        this.model = device.model;
        this.saveFormat = device.saveFormat;
        this.size = device.size;
        this.combinedStreams = device.combinedStreams;
    }

    /// <summary>
    /// For any format other than PNG, the shared defaults are switched to opaque on a white
    /// background just for the copy into this canvas. For example, a JPEG device starts with
    /// Transparent false, Opaque true and a White background.
    /// </summary>
    private void InitData()
    {
        if (!this.saveFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
        {
            defaultOptions.SetBool(TransparentKey, false);
            defaultOptions.SetBool(OpaqueKey, true);
            defaultOptions.SetColor(BackgroundKey, Color.White);
        }
        this.settings.ReplaceProperties(defaultOptions);
        // Restores the PNG defaults after the copy. Without this step, every device created later
        // would also inherit the opaque white setup.
        defaultOptions.SetBool(TransparentKey, true);
        defaultOptions.SetBool(OpaqueKey, false);
        defaultOptions.SetColor(BackgroundKey, Color.Gray);
    }

    internal override void Begin()
    {
        this.settings.Begin();
    }

    internal System.Drawing.Imaging.ImageFormat GetImageFormat()
    {
        return this.saveFormat;
    }

    internal override void SetClip(CanvasState state)
    {
        this.settings.SetClip(state);
    }

    /// <summary>
    /// A null dictionary is ignored, so the canvas keeps its current properties.
    /// </summary>
    internal override void LoadProperties(Dictionary<string, object> properties)
    {
        if (properties == null)
        {
            return;
        }
        this.settings.LoadProperties(properties);
    }

    internal override Dictionary<string, object> GetProperties()
    {
        return this.settings.GetProperties();
    }

    internal string GetStringValue(string key)
    {
        return this.settings.GetString(key);
    }

    internal Color GetColorValue(string key)
    {
        return this.settings.GetColor(key);
    }

    internal RectangleF GetRectangleValue(string key)
    {
        return this.settings.GetRectangle(key);
    }

    internal IntRect GetImageData(string key)
    {
        return this.settings.GetResource(key);
    }

    internal Size GetSizeValue(string key)
    {
        return this.settings.GetSize(key);
    }

    internal int GetIntValue(string key)
    {
        return this.settings.GetInt(key);
    }

    internal double GetDoubleValue(string key)
    {
        return this.settings.GetDouble(key);
    }

    internal bool GetBoolValue(string key)
    {
        return this.settings.GetBool(key);
    }

    internal string GetName()
    {
        return this.settings.GetCaption();
    }

    /// <summary>
    /// A null name is ignored, so the current caption is kept.
    /// </summary>
    internal void SetName(string name)
    {
        if (name == null)
        {
            return;
        }
        this.settings.SetCaption(name);
    }

    internal override Size GetDimensions()
    {
        return this.settings.GetDimensions();
    }

    internal override void SetDimensions(Size value)
    {
        this.settings.SetDimensions(value);
    }

    internal override Color GetTint()
    {
        return this.settings.GetTint();
    }

    internal override void SetTint(Color value)
    {
        this.settings.SetTint(value);
    }

    internal override float GetScale()
    {
        return this.settings.GetScale();
    }

    internal override void SetScale(float value)
    {
        this.settings.SetScale(value);
    }

    internal override Pen GetOutlinePen()
    {
        return this.settings.GetOutlinePen();
    }

    internal override void SetOutlinePen(Pen value)
    {
        this.settings.SetOutlinePen(value);
    }

    internal override Brush GetFill()
    {
        return this.settings.GetFill();
    }

    internal override void SetFill(Brush value)
    {
        this.settings.SetFill(value);
    }

    internal override ClipRegion2 GetEffect()
    {
        return this.settings.GetEffect();
    }

    internal override void SetEffect(ClipRegion2 value)
    {
        this.settings.SetEffect(value);
    }

    internal override Matrix GetTransform()
    {
        return this.settings.GetTransform();
    }

    internal override void SetTransform(Matrix value)
    {
        this.settings.SetTransform(value);
    }

    internal override BlendMode6 GetBlend()
    {
        return this.settings.GetBlend();
    }

    internal override void SetBlend(BlendMode6 value)
    {
        this.settings.SetBlend(value);
    }

    internal override float GetRotation()
    {
        return this.settings.GetRotation();
    }

    internal override void SetRotation(float value)
    {
        this.settings.SetRotation(value);
    }

    internal override void ResetState()
    {
        this.settings.ResetState();
    }

    /// <summary>
    /// Closes the canvas first so its page list is complete. With no pages, Chunks keeps its
    /// previous value, which is null on a new device.
    /// </summary>
    internal override void End()
    {
        this.settings.End();
        if (this.settings.GetElements() != null && this.settings.GetElements().Count > 0)
        {
            if (this.combinedStreams)
            {
                // Combined mode always yields exactly one chunk, whatever the page count.
                this.model.Chunks = PostprocessPages(this.settings.GetElements());
                return;
            }
            // Converts the GDI+ ImageFormat into the ImageKind that SaveOnePage switches on.
            ImageKind format = RasterCanvas.GetImageKind(this.saveFormat);
            this.model.Chunks = PostprocessAndSave(this.settings.GetElements(), format);
        }
    }

    internal override void BeginClip()
    {
        this.settings.BeginClip();
    }

    /// <summary>
    /// Takes effect only if called before End, since End reads the flag once.
    /// </summary>
    internal void SetCompressed(bool state)
    {
        this.combinedStreams = state;
    }

    internal override bool CanEdit()
    {
        return this.settings.CanEdit();
    }

    internal override void Flush()
    {
        this.settings.Flush();
    }

    internal override void EndClip()
    {
        this.settings.EndClip();
    }

    internal override void EndClip(bool disposing)
    {
        this.settings.EndClip(disposing);
    }

    public void Finish()
    {
    }

    public bool StartRun(string fontName)
    {
        return this.settings.StartRun(fontName);
    }

    public bool StartRun(float x, float y)
    {
        return this.settings.StartRun(x, y);
    }

    public void FinishLine()
    {
        this.settings.FinishLine();
    }

    internal void Reset()
    {
        this.settings.SaveMatrix();
    }

    public int GetDepth()
    {
        return this.settings.GetDepth();
    }

    /// <summary>
    /// The source must be an ImageRenderDevice, otherwise the cast throws InvalidCastException.
    /// </summary>
    public void CopyStateFrom(IBorderSettings source)
    {
        this.settings.CopyStateFrom(((ImageRenderDevice)source).settings);
    }

    /// <summary>
    /// The copy is built from the current state before PushGroup is called on this device's canvas.
    /// </summary>
    internal override DrawingElement Duplicate()
    {
        ImageRenderDevice result = new ImageRenderDevice(this, true);
        this.settings.PushGroup();
        return result;
    }

    internal override void ClosePath()
    {
        this.settings.ClosePath();
    }

    internal override void DrawPath(GraphicsPath path)
    {
        this.settings.DrawPath(path);
    }

    internal override void FillPath(GraphicsPath path)
    {
        this.settings.FillPath(path);
    }

    internal override void DrawImage2(Bitmap image, Matrix ctm, Color colorMask)
    {
        this.settings.DrawImage2(image, ctm, colorMask);
    }

    internal override void DrawTagged(object f, string symbols, Bitmap stencil, Matrix scale)
    {
        this.settings.DrawTagged(f, symbols, stencil, scale);
    }

    internal override void DrawText(string text, double x, double y)
    {
        this.settings.DrawText(text, x, y);
    }

    internal override Matrix CreateMatrix()
    {
        return this.settings.CreateMatrix();
    }

    internal override void ApplyMatrix(Matrix matrix)
    {
        this.settings.ApplyMatrix(matrix);
    }

    internal override void PrependMatrix(Matrix matrix)
    {
        this.settings.PrependMatrix(matrix);
    }

    internal override void MoveTo(double x, double y)
    {
        this.settings.MoveTo(x, y);
    }

    internal override void Rotate(double d)
    {
        this.settings.Rotate(d);
    }

    internal override void LineTo(double x, double y)
    {
        this.settings.LineTo(x, y);
    }

    internal override void Translate(double x, double y)
    {
        this.settings.Translate(x, y);
    }

    internal override void AddPath(GraphicsPath path)
    {
        this.settings.AddPath(path);
    }

    internal override void SetPenWidth(float width)
    {
        this.settings.SetPenWidth(width);
    }

    internal override void SetLineCap(LineCap endCapStyle)
    {
        this.settings.SetLineCap(endCapStyle);
    }

    internal override void SetLineJoin(LineJoin lineJoinStyle)
    {
        this.settings.SetLineJoin(lineJoinStyle);
    }

    internal override void SetMiterLimit(float miter)
    {
        this.settings.SetMiterLimit(miter);
    }

    internal override void SetDashPattern(double[] lengths, double phase, DashCap dashCap, float totalLineLength)
    {
        this.settings.SetDashPattern(lengths, phase, dashCap, totalLineLength);
    }

    internal override void ApplyBrush(SolidBrush solidBrush)
    {
        this.settings.ApplyBrush(solidBrush);
    }

    internal override void ApplyBrush(LinearGradientBrush brush)
    {
        this.settings.ApplyBrush(brush);
    }

    internal override void ApplyBrush(TextureBrush brush)
    {
        this.settings.ApplyBrush(brush);
    }

    internal override void ApplyBrush(Brush brush)
    {
        this.settings.ApplyBrush(brush);
    }

    internal override void AddText(string text)
    {
        this.settings.AddText(text);
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-845045991);
    }

    internal override void ReportError(string message)
    {
        this.settings.ReportError(message);
    }

    internal override void ApplyEffect(ClipRegion2 f, string text)
    {
        this.settings.ApplyEffect(f, text);
    }

    /// <summary>
    /// Returns one array per page in image mode, a single array in combined mode, or null if End
    /// has not yet produced pages.
    /// </summary>
    public byte[][] GetPages()
    {
        return this.model.Chunks;
    }

    /// <summary>
    /// Adds up the byte lengths of all chunks. For example, chunks of 1200 and 800 bytes give 2000.
    /// Returns 0 when there are none.
    /// </summary>
    internal override long GetVersion()
    {
        if (model.Chunks != null && model.Chunks.Length != 0)
        {
            long i = 0;
            for (int u = 0; u < model.Chunks.Length; u++)
            {
                i += model.Chunks[u].Length;
            }
            return i;
        }
        return 0;
    }

    /// <summary>
    /// Sends every page, in list order, through one DrawingVisitor over an ArchiveWriter3 that is
    /// told the page count. The visitor is flushed and disposed before the stream is read, so any
    /// output it buffered is included in the bytes.
    /// </summary>
    private byte[][] PostprocessPages(List<ResizableBox> pages)
    {
        byte[][] b = new byte[1][];
        PdfSaveOptions2 options = GetPostprocessOptions();
        MemoryStream m = new MemoryStream();
        try
        {
            ArchiveWriter3 a = new ArchiveWriter3(m, options, pages.Count);
            a.GetInfo().SetProducer(StringTable5.Lookup(-845045961));
            // The creation time is the current local time, so two runs over the same pages yield
            // different bytes.
            a.GetInfo().SetCreationDate(DateTime.Now);
            DrawingVisitor t = new DrawingVisitor(a);
            try
            {
                foreach (ResizableBox page in pages)
                {
                    t.Accept(page);
                }
                t.Flush();
            }
            finally
            {
                ((IDisposable)t).Dispose();
            }
            b[0] = m.ToArray();
        }
        finally
        {
            ((IDisposable)m).Dispose();
        }
        return b;
    }

    /// <summary>
    /// Builds fixed options that none of the device's properties change. They set no text
    /// compression, JPEG image compression at quality 75, the Pdf15 compliance value, a threshold
    /// of 0 and preserved structure.
    /// </summary>
    private PdfSaveOptions2 GetPostprocessOptions()
    {
        PdfSaveOptions2 options = new PdfSaveOptions2();
        options.SetTextCompression(Aspose.Rendering.Pdf.PdfTextCompressionCore.None);
        options.SetImageCompression(Aspose.Rendering.Pdf.PdfImageCompressionCore.Jpeg);
        options.SetJpegQuality(75);
        options.SetCompliance(Aspose.Rendering.Pdf.PdfComplianceCore.Pdf15);
        options.SetTextSettings(new DefaultColorSpace());
        options.SetThreshold(0u);
        options.SetPreserveStructure(true);
        return options;
    }

    /// <summary>
    /// Produces one chunk per page, in the same order, and passes 1-based page numbers. For
    /// example, three pages fill b[0] to b[2] with numbers 1, 2 and 3.
    /// </summary>
    private byte[][] PostprocessAndSave(List<ResizableBox> pages, ImageKind format)
    {
        byte[][] b = new byte[pages.Count][];
        {
            int i = 0;
            while (i < pages.Count)
            {
                ResizableBox p = pages[i];
                byte[] data = SaveOnePage(p, i + 1, format);
                b[i] = data;
                i++;
            }
        }
        return b;
    }

    /// <summary>
    /// PNG and BMP pages go straight to ImageEncoder3, using deflate for PNG and no compression for
    /// BMP. That path ignores both the requested size and the DPI. Every other format is rasterized
    /// below.
    /// </summary>
    private byte[] SaveOnePage(ResizableBox page, int actualPageIndex, ImageKind format)
    {
        byte[] material = default(byte[]);
        if (format == ImageKind.Png || format == ImageKind.Bmp)
        {
            CompressionKind f = CompressionKind.Deflate;
            if (format == ImageKind.Bmp)
            {
                f = CompressionKind.None;
            }
            ImageEncoder3 fastDevice = new ImageEncoder3();
            MemoryStream cs = new MemoryStream();
            try
            {
                fastDevice.Encode(page, cs, f);
                byte[] result = cs.ToArray();
                material = result;
            }
            finally
            {
                ((IDisposable)cs).Dispose();
            }
            return material;
        }
        // The DPI comes from the canvas clip object read as ImageExportOptions. A value of 0 is
        // treated as 96.
        float p2 = ((ImageExportOptions)settings.GetClip()).GetDpi();
        if (p2 == 0f)
        {
            p2 = 96f;
        }
        int width = page.GetRoundedWidth();
        // The rounded page size is used unless a requested size below replaces it.
        int height = page.GetRoundedHeight();
        // A requested size replaces the page's rounded size only when it is set and its width or
        // height differs from the page's.
        if (!this.size.IsEmpty && (this.size.Width != page.GetWidth() || this.size.Height != page.GetHeight()))
        {
            width = this.size.Width;
            height = this.size.Height;
        }
        // The bitmap is created at the target pixel size, with the same DPI on both axes.
        RasterCanvas image = new RasterCanvas(width, height, p2, p2);
        try
        {
            GraphicsScope dg = new GraphicsScope(image);
            try
            {
                dg.EnableTextRendering();
                ImageExportOptions k = (ImageExportOptions)settings.GetClip();
                VisibilityFlags l = new VisibilityFlags();
                // When alpha is requested, the visibility flags passed to the renderer are marked
                // as selected.
                if (k.GetIncludeAlpha())
                {
                    l.SetIsSelected(true);
                }
                PageRenderer5 fj = new PageRenderer5(l);
                dg.GetGraphics().InterpolationMode = InterpolationMode.HighQualityBicubic;
                dg.GetGraphics().TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // An explicit smoothing value in the options is mapped through SmoothingMapper.
                // Otherwise HighQuality is used.
                if (k.GetOptionalBounds().HasValue)
                {
                    dg.GetGraphics().SmoothingMode = SmoothingMapper.ToSmoothingMode(k.GetOptionalBounds().Value);
                }
                else
                {
                    dg.GetGraphics().SmoothingMode = SmoothingMode.HighQuality;
                }
                // Each axis is scaled by target size over rounded page size, times 96 over the
                // DPI. For example, a 800 wide page sent to a 400 wide target at 192 DPI gives 0.5
                // × 0.5 = 0.25. With no requested size and 96 DPI, the factor is 1.
                dg.GetGraphics().ScaleTransform(width / (float)page.GetRoundedWidth() * (96f / p2), height / (float)page.GetRoundedHeight() * (96f / p2));
                fj.Render(page, dg.GetGraphics(), null);
                MemoryStream n = new MemoryStream();
                try
                {
                    // TIFF output is saved with the color model from the export options. Every
                    // other format uses the plain Save with its ImageKind.
                    if (format.Equals(ImageKind.Tiff))
                    {
                        image.SaveWithColorModel(n, k.GetColorModel());
                    }
                    else
                    {
                        image.Save(n, format);
                    }
                    material = n.ToArray();
                }
                finally
                {
                    ((IDisposable)n).Dispose();
                }
            }
            finally
            {
                ((IDisposable)dg).Dispose();
            }
        }
        finally
        {
            ((IDisposable)image).Dispose();
        }
        return material;
    }

    /// <summary>
    /// Exposes the wrapped canvas itself, so changes made through it affect this device.
    /// </summary>
    internal PageCanvas InternalDevice
    {
        get
        {
            return this.settings;
        }
    }

    /// <summary>
    /// Runs a routine from the ScriptHost3 engine, chosen by a fixed identifier, with this device
    /// and the payload as its two arguments in that order. Nothing is returned.
    /// </summary>
    internal override void WriteTo(EventPayload payload)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = payload;
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream stream = ScriptHost3.GetResourceStream();
        engine.Invoke(stream, "EQ#c3`PfeE", args);
    }

    /// <summary>
    /// Runs a routine through the same engine and resource stream, passing this device and the
    /// annotation in that order.
    /// </summary>
    internal override void RenderAnnotation(Annotation4 annotation)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = annotation;
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream stream = ScriptHost3.GetResourceStream();
        engine.Invoke(stream, "ho*FL`PfeB", args);
    }

    internal override EventPayload ReadOwner()
    {
        object[] args = new object[1];
        args[0] = this;
        // The engine's result is cast to EventPayload, so any result of another type throws
        // InvalidCastException.
        EventPayload result = (EventPayload)ScriptHost3.GetEngine().InvokeWithResult(ScriptHost3.GetResourceStream(), "8]8N``PfeB", args);
        return result;
    }
}
