/// <summary>
/// Collects drawing calls in a GraphicsRecorder2 and, when a group ends, replays the recorded items
/// through a ForwardingRenderer into a PdfSigner that writes a PDF. Most members forward straight
/// to the recorder; the element itself hands over the container before a group opens, pushes its
/// segment before text and runs the dash check before stroked paths. Output goes to a stream given
/// to the constructor, or else to a new entry in the clip region named after the label.
/// </summary>
internal sealed class RecordingGraphics2 : GraphicsElement2, IRectangleRegistry, IBlockScope
{
    /// <summary>
    /// Holds all recorded state; a copy gets its own recorder built from this one.
    /// </summary>
    private GraphicsRecorder2 recorder;

    private System.IO.Stream output;

    /// <summary>
    /// Returned by GetName; stays "PDF" until WriteDocument writes to a clip-region entry and
    /// replaces it with that entry's name.
    /// </summary>
    private string name = "PDF";

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetStackDepth()
    {
        int result = recorder.GetStackDepth();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsVector()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetName()
    {
        string result = name;
        return result;
    }

    public RecordingGraphics2()
    {
        recorder = new GraphicsRecorder2();
        // The element starts on the recorder's own segment, so both refer to the same one at
        // first.
        SetSegment(recorder.GetSegment());
    }

    public RecordingGraphics2(System.IO.Stream output)
        : this()
    {
        this.output = output;
    }

    /// <summary>
    /// Shares the output stream with other, but name is not copied, so the field initializer gives
    /// the copy "PDF" again.
    /// </summary>
    protected internal RecordingGraphics2(RecordingGraphics2 other)
        : base(other)
    {
        recorder = new GraphicsRecorder2(other.recorder);
        output = other.output;
    }

    internal override GraphicsElement2 CreateCopy()
    {
        RecordingGraphics2 copy = new RecordingGraphics2(this);
        // Runs after the copy constructor has built the new recorder from this one, so the copy
        // reflects the state from before detaching.
        recorder.DetachState();
        GraphicsElement2 result = copy;
        return result;
    }

    internal override void Reset()
    {
        recorder.Reset();
    }

    internal override void OnAttached()
    {
        recorder.OnAttached();
    }

    internal override void BeginGroup()
    {
        // The recorder receives the current container before the group opens.
        recorder.SetContainer(GetContainer());
        recorder.BeginGroup();
    }

    internal override void EndGroup()
    {
        recorder.EndGroup();
        // Every EndGroup writes a complete PDF from the recorder's items.
        WriteDocument();
    }

    internal override void MoveTo(float x, float y)
    {
        recorder.MoveTo(x, y);
    }

    internal override void ClosePath()
    {
        recorder.ClosePath();
    }

    internal override void FinishSubpath(string text)
    {
        recorder.FinishSubpath(text);
    }

    internal override void DrawTextBox(System.Drawing.RectangleF bounds, System.Drawing.Pen pen, string text)
    {
        recorder.DrawTextBox(bounds, pen, text);
    }

    public void DrawTextAt(string text, System.Drawing.PointF location)
    {
        recorder.DrawTextAt(text, location);
    }

    public void AddPageRegion(int page, System.Drawing.RectangleF region)
    {
        recorder.AddPageRegion(page, region);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> PageRegions()
    {
        System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> result = recorder.PageRegions();
        return result;
    }

    internal override void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        recorder.ApplyTransform(matrix);
    }

    internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        recorder.FillPath(path);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override System.Drawing.Pen GetPen()
    {
        System.Drawing.Pen result = recorder.GetPen();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetPen(System.Drawing.Pen pen)
    {
        recorder.SetPen(pen);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override System.Drawing.Brush GetBrush()
    {
        System.Drawing.Brush result = recorder.GetBrush();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetBrush(System.Drawing.Brush brush)
    {
        recorder.SetBrush(brush);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override float GetScaleX()
    {
        float result = recorder.GetScaleX();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetScaleX(float value)
    {
        recorder.SetScaleX(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override float GetScaleY()
    {
        float result = recorder.GetScaleY();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetScaleY(float value)
    {
        recorder.SetScaleY(value);
    }

    internal override void DrawString(string text, float x, float y, System.Collections.Generic.List<AffineMatrix3> transforms)
    {
        // Pushes the element's current segment to the recorder, so the text is recorded against it
        // rather than whatever segment the recorder last held.
        recorder.SetSegment(GetSegment());
        recorder.DrawString(text, x, y, transforms);
    }

    internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        // The base dash check runs before the path reaches the recorder.
        EnsureEvenDashPattern();
        recorder.DrawPath(path);
    }

    internal override void ClipToPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        recorder.ClipToPath(path);
    }

    internal override void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data)
    {
        recorder.DrawImage(location, size, data);
    }

    internal void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, System.Drawing.RectangleF source)
    {
        recorder.DrawImage(location, size, data, source);
    }

    internal override void DrawCachedImage(System.Drawing.PointF location, System.Drawing.SizeF size, string key, System.Collections.Generic.List<SizedItem> items, int index)
    {
        recorder.DrawCachedImage(location, size, key, items, index);
    }

    private void WriteDocument()
    {
        System.IO.Stream stream;
        // With no stream supplied a clip region is required; for label report the entry is
        // report.pdf, and GetName returns that name from then on.
        if ((output == null))
        {
            if ((GetClipRegion() == null))
            {
                throw new System.IO.IOException("PDFWriteErrorCreate");
            }

            stream = GetClipRegion().CreateEntry((GetLabel() + ".pdf")).OpenStream();
            name = (GetLabel() + ".pdf");
        }
        else
        {
            stream = output;
        }

        try
        {
            // The container must be PdfExportSettings, or InvalidCastException is thrown; this
            // sits inside the try, so a stream opened above is still disposed.
            PdfExportSettings settings = ((PdfExportSettings)(GetContainer()));
            // The count of recorded items is passed to the signer together with the built options.
            int pageCount = recorder.GetPoints().Count;
            PdfSigner signer = new PdfSigner(stream, settings.BuildOptions(), pageCount);
            signer.GetDocumentInfo().SetProducer("Aspose");
            // Stamps the creation time from the local clock.
            signer.GetDocumentInfo().SetCreationDate(System.DateTime.Now);
            // Items are dispatched in recording order, and Flush runs before the renderer is
            // disposed.
            using (ForwardingRenderer renderer = new ForwardingRenderer(signer))
            {
                foreach (SizedItem item in recorder.GetPoints())
                {
                    renderer.Dispatch(item);
                }

                renderer.Flush();
            }
        }
        finally
        {
            // Only a stream this method opened is disposed; a stream passed to the constructor
            // stays open for its owner, so each later EndGroup writes to it again.
            if ((output == null))
            {
                stream.Dispose();
            }
        }
    }

    public void Enter()
    {
        // Enter and Exit forward scope changes to the recorder, whose depth GetStackDepth reports.
        recorder.Enter();
    }

    public void Exit()
    {
        recorder.Exit();
    }
}
