/// <summary>
/// Graphic element that forwards most drawing and state calls to a private PageRenderer2, then
/// rasterizes the renderer's collected shapes into encoded image bytes once drawing finishes.
/// Prepare hands the element's source to the renderer. Finish completes the renderer and then
/// BuildPages turns the shapes into pages. That gives one encoded image per shape, or a single
/// multi-frame TIFF of all shapes when the source is a TiffOptions2 asking for multi-page output.
/// BuildPages fills the pages list and GetPages reads it. When a key is set and the settings ask
/// for saved images, RenderPageBytes also updates the label text and may write each page to an
/// entry created on the anchor.
/// </summary>
internal sealed class PageCanvas3 : GraphicElement3, IColorSink
{
    /// <summary>
    /// Each instance owns its own renderer: the copy constructor builds a new one from the other's,
    /// and GetOwner resets this one after copying.
    /// </summary>
    private PageRenderer2 renderer;
    /// <summary>
    /// Handed to every TextDrawer created in RenderPage; the public constructor takes it as an
    /// optional parameter defaulting to true.
    /// </summary>
    private bool renderOption = true;
    /// <summary>
    /// Encoded output, cleared and refilled by BuildPages on each Finish. Copies share this same
    /// list object, so rebuilding one instance's pages changes what a copy's GetPages returns.
    /// </summary>
    private System.Collections.Generic.List<byte[]> pages = new System.Collections.Generic.List<byte[]>();
    /// <summary>
    /// Starts from a string table entry and is replaced in RenderPageBytes when images are saved;
    /// GetLabelText returns whatever value it holds at the time.
    /// </summary>
    private string labelText = StringTable5.Lookup(-843644435);

    public PageCanvas3(bool renderOption = true)
    {
        this.renderOption = renderOption;
        renderer = new PageRenderer2();
        // Adopts the new renderer's slot so both start on the same slot; AddTextRun later pushes
        // the element's slot back into the renderer.
        SetSlot(renderer.GetSlot());
    }

    /// <summary>
    /// labelText is not copied, so the copy starts with the field initializer's value rather than
    /// any name set by RenderPageBytes.
    /// </summary>
    protected internal PageCanvas3(PageCanvas3 other) : base(other)
    {
        renderer = new PageRenderer2(other.renderer);
        // Reference assignment, so both instances hold one list.
        pages = other.pages;
        renderOption = other.renderOption;
    }

    internal override void Begin()
    {
        renderer.Begin();
    }

    public override int GetDepth()
    {
        return renderer.GetDepth();
    }

    internal override bool IsVisible()
    {
        return true;
    }

    internal override string GetLabelText()
    {
        return labelText;
    }

    public byte[][] GetPages()
    {
        // A new outer array is built on each call, but each element is the same byte[] stored in
        // pages, so writing into a returned buffer changes the stored page.
        byte[][] result = new byte[pages.Count][];
        for (int i = 0; i < pages.Count; i++)
        {
            result[i] = pages[i];
        }
        return result;
    }

    internal override GraphicElement3 GetOwner()
    {
        // The copy is taken before Reset, so its renderer is built from the state gathered so far,
        // while this instance's renderer starts over.
        PageCanvas3 copy = new PageCanvas3(this);
        renderer.Reset();
        return copy;
    }

    internal override void OnChanged()
    {
        renderer.OnChanged();
    }

    internal override void Prepare()
    {
        // The source is set first so the renderer's Prepare works against the element's current
        // source.
        renderer.SetSource(GetSource());
        renderer.Prepare();
    }

    internal override void Finish()
    {
        renderer.Finish();
        // BuildPages reads the renderer's shapes, so it must run only after the renderer has
        // finished.
        BuildPages();
    }

    internal override void MoveTo(float x, float y)
    {
        // This and the neighbouring overrides only forward to the renderer; the element keeps no
        // drawing state of its own for these calls.
        renderer.MoveTo(x, y);
    }

    internal override void Commit()
    {
        renderer.Commit();
    }

    internal override void UpdateLabel(string text)
    {
        renderer.UpdateLabel(text);
    }

    internal override void DrawBox(System.Drawing.RectangleF rect, System.Drawing.Pen pen, string text)
    {
        renderer.DrawBox(rect, pen, text);
    }

    internal override void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        renderer.ApplyTransform(matrix);
    }

    internal override void AddPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        renderer.AddPath(path);
    }

    internal override System.Drawing.Pen GetOutlinePen()
    {
        return renderer.GetOutlinePen();
    }

    internal override void SetOutlinePen(System.Drawing.Pen pen)
    {
        renderer.SetOutlinePen(pen);
    }

    internal override System.Drawing.Brush GetFillBrush()
    {
        return renderer.GetFillBrush();
    }

    internal override void SetFillBrush(System.Drawing.Brush brush)
    {
        renderer.SetFillBrush(brush);
    }

    internal override float GetScaleX()
    {
        return renderer.GetScaleX();
    }

    internal override void SetScaleX(float value)
    {
        renderer.SetScaleX(value);
    }

    internal override float GetScaleY()
    {
        return renderer.GetScaleY();
    }

    internal override void SetScaleY(float value)
    {
        renderer.SetScaleY(value);
    }

    internal override void AddTextRun(string text, float x, float y, System.Collections.Generic.List<GlyphRun> glyphs)
    {
        // Pushes the element's current slot into the renderer first, so the run is added under
        // whatever slot the element holds at this moment.
        renderer.SetSlot(GetSlot());
        renderer.AddTextRun(text, x, y, glyphs);
    }

    internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        renderer.FillPath(path);
    }

    internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        renderer.DrawPath(path);
    }

    internal override void DrawImageBytes(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data)
    {
        renderer.DrawImageBytes(location, size, data);
    }

    internal void DrawImageClipped(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, System.Drawing.RectangleF clip)
    {
        renderer.DrawImageClipped(location, size, data, clip);
    }

    internal override void DrawCached(System.Drawing.PointF location, System.Drawing.SizeF size, string key, System.Collections.Generic.List<ResizableBox> boxes, int index)
    {
        renderer.DrawCached(location, size, key, boxes, index);
    }

    /// <summary>
    /// Explicit interface implementation, reachable only through an IColorSink reference; it
    /// forwards the outline colour and width for the given index.
    /// </summary>
    void IColorSink.ApplyOutline(int index, System.Drawing.Color color, float width)
    {
        renderer.ApplyOutline(index, color, width);
    }

    /// <summary>
    /// 创建单帧或多帧的 Tiff 文件。
    /// </summary>
    private void BuildPages()
    {
        // Clearing first keeps a later Finish from appending to the pages left by the previous
        // run.
        pages.Clear();
        // Both casts use as, so a source of another type yields null. A null tiffOptions, or one
        // whose multi-page flag is off, falls through to the per-shape loop.
        RenderSettings settings = GetSource() as RenderSettings;
        TiffOptions2 tiffOptions = settings as TiffOptions2;
        if (tiffOptions != null && tiffOptions.GetMultiPage())
        {
            // Multi-page mode leaves pages with at most one entry holding the whole TIFF file.
            SaveMultiFrameTiff(renderer.GetShapes(), tiffOptions);
            return;
        }
        // Otherwise there is one encoded image per shape, in shape order, so pages[i] belongs to
        // shape i.
        for (int i = 0; i < renderer.GetShapes().Count; i++)
        {
            pages.Add(RenderPageBytes(i, settings));
        }
    }

    private void SaveMultiFrameTiff(System.Collections.Generic.List<ResizableBox> boxes, TiffOptions2 options)
    {
        // With no shapes no file is written and pages stays empty.
        if (boxes.Count == 0)
        {
            return;
        }
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        try
        {
            // The first page's bitmap carries the whole multi-frame save: Save writes it as the
            // first frame, and every later page is appended through SaveAdd on this same bitmap.
            RasterCanvas firstImage = RenderPage(boxes[0], options);
            System.Drawing.Bitmap bitmap = firstImage.GetBitmap();
            try
            {
                System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = FindEncoder(System.Drawing.Imaging.ImageFormat.Tiff);
                System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(2);
                // The compression value from the options is cast to int and reused for every later
                // frame.
                encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (int)options.GetCompression());
                encoderParameters.Param[1] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, 18L);
                bitmap.Save(memoryStream, imageCodecInfo, encoderParameters);
                // Each later page is rendered, appended as a frame, and its canvas disposed at
                // once, so only the first page's canvas stays alive across the loop.
                for (int i = 1; i < boxes.Count; i++)
                {
                    encoderParameters = new System.Drawing.Imaging.EncoderParameters(2);
                    System.Drawing.Imaging.EncoderParameter encoderParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, 23L);
                    System.Drawing.Imaging.EncoderParameter encoderParameter2 = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (int)options.GetCompression());
                    encoderParameters.Param[0] = encoderParameter2;
                    encoderParameters.Param[1] = encoderParameter;
                    using (RasterCanvas image = RenderPage(boxes[i], options))
                    {
                        bitmap.SaveAdd(image.GetBitmap(), encoderParameters);
                    }
                }
                // The final SaveAdd passes no image, only a save flag, and runs after all frames
                // are appended; only then are the stream's bytes copied into pages.
                var encoderParameter3 = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, 20L);
                encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                encoderParameters.Param[0] = encoderParameter3;
                bitmap.SaveAdd(encoderParameters);
                // ToArray copies the bytes, so the stored array stays valid after the stream is
                // disposed below.
                pages.Add(memoryStream.ToArray());
            }
            finally
            {
                if (bitmap != null) ((System.IDisposable)bitmap).Dispose();
                ((System.IDisposable)firstImage).Dispose();
            }
        }
        finally
        {
            if (memoryStream != null) ((System.IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// Linear search over the installed encoders, matching on format GUID; returns null when none
    /// matches.
    /// </summary>
    private static System.Drawing.Imaging.ImageCodecInfo FindEncoder(System.Drawing.Imaging.ImageFormat format)
    {
        foreach (System.Drawing.Imaging.ImageCodecInfo imageCodecInfo in System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders())
        {
            if (imageCodecInfo.FormatID == format.Guid)
            {
                return imageCodecInfo;
            }
        }
        return null;
    }

    private RasterCanvas RenderPage(ResizableBox box, RenderSettings settings)
    {
        // The pixel size scales the box's rounded size from 96 per inch to the target resolution
        // and truncates. For example, a width of 816 at resolution 300 gives 816 * 300 / 96 = 2550
        // pixels. The same resolution is set on both axes.
        RasterCanvas dest = new RasterCanvas(
            (int)(box.GetRoundedWidth() * settings.GetResolution() / 96f),
            (int)(box.GetRoundedHeight() * settings.GetResolution() / 96f),
            settings.GetResolution(),
            settings.GetResolution()
        );
        // The scope is disposed in finally even if drawing throws, but dest is returned open, so
        // the caller owns it and must dispose it.
        GraphicsScope scope = new GraphicsScope(dest);
        try
        {
            scope.GetGraphics().SmoothingMode = settings.GetSmoothingMode();
            scope.GetGraphics().InterpolationMode = settings.GetInterpolationMode();
            TextDrawer drawer = new TextDrawer(renderOption);
            drawer.Render(box, scope.GetGraphics(), null);
        }
        finally
        {
            ((System.IDisposable)scope).Dispose();
        }
        return dest;
    }

    private byte[] RenderPageBytes(int index, RenderSettings settings)
    {
        string fileName = null;
        using (RasterCanvas canvas = RenderPage(renderer.GetShapes()[index], settings))
        {
            // A named image is saved only when the element has a non-empty key and the settings
            // ask for saved images; otherwise only the in-memory bytes are produced.
            if (!string.IsNullOrEmpty(GetKey()) && settings.GetSaveImages())
            {
                // The label uses one of two formats depending on whether the renderer's depth is
                // above 1, and both take the key and extension. This runs once per page, so the
                // last page processed sets the final label.
                this.labelText = ((renderer.GetDepth() > 1)
                    ? string.Format(StringTable5.Lookup(-843644544), GetKey(), settings.GetExtension())
                    : string.Format(StringTable5.Lookup(-844903623), GetKey(), settings.GetExtension()));
                if (GetAnchor() != null)
                {
                    // With depth above 1 the entry name includes a 1-based page number (index 0
                    // becomes 1); otherwise it uses the same format as the single-page label.
                    fileName = ((renderer.GetDepth() > 1)
                        ? string.Format(StringTable5.Lookup(-843644514), GetKey(), index + 1, settings.GetExtension())
                        : string.Format(StringTable5.Lookup(-844903623), GetKey(), settings.GetExtension()));
                    using (System.IO.Stream stream = GetAnchor().CreateEntry(fileName).GetStream())
                    {
                        canvas.Save(stream, settings.GetImageFormat());
                    }
                }
            }
            // The page is encoded into memory whether or not a file was written, so pages always
            // receives bytes in the settings' image format.
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                canvas.Save(memoryStream, settings.GetImageFormat());
                return memoryStream.ToArray();
            }
        }
    }
}
