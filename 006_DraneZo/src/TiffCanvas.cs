/*
 * Graphics element that passes its drawing and state calls to a GraphicsRecorder2 and turns the
 * recorded pages into encoded images. Each EndGroup rebuilds the page list. If the container is an
 * enabled ModeSetting, all pages go into one multi-frame TIFF that uses the mode's compression.
 * Otherwise, each page is rendered and encoded separately with the settings' buffer, and when a
 * label is set it may also be written to a clip-region entry. GetPages returns the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class TiffCanvas : GraphicsElement2, IColorSetter
{
    private GraphicsRecorder2 recorder;
    private bool outlineMode = true;
    private List<byte[]> pages = new List<byte[]>();
    /// <summary>
    /// Default name; EncodePage replaces it when a label is set and the settings are enabled.
    /// </summary>
    private string name = StringDecoder2.DecodeString(1579584147);

    public TiffCanvas(bool outlineMode = true)
    {
        this.outlineMode = outlineMode;
        recorder = new GraphicsRecorder2();
        // The element uses the recorder's segment, so both refer to the same segment.
        SetSegment(recorder.GetSegment());
    }

    protected internal TiffCanvas(TiffCanvas other)
        : base(other)
    {
        recorder = new GraphicsRecorder2(other.recorder);
        // The copy shares the pages list, so BuildPages on either one clears and refills it for
        // both.
        pages = other.pages;
        outlineMode = other.outlineMode;
    }

    internal override void Reset()
    {
        recorder.Reset();
    }

    public override int GetStackDepth()
    {
        return recorder.GetStackDepth();
    }

    internal override bool IsBuffered()
    {
        return true;
    }

    internal override string GetName()
    {
        return name;
    }

    public byte[][] GetPages()
    {
        // The array is new, but the byte arrays inside it are the same objects as those in pages.
        byte[][] array = new byte[pages.Count][];
        for (int i = 0; i < pages.Count; i++)
        {
            array[i] = pages[i];
        }
        return array;
    }

    internal override GraphicsElement2 CreateCopy()
    {
        TiffCanvas copy = new TiffCanvas(this);
        // The recorder is detached after the copy takes its own recorder built from it.
        recorder.Detach();
        return copy;
    }

    internal override void OnAttached()
    {
        recorder.OnAttached();
    }

    internal override void BeginGroup()
    {
        // The recorder gets the current container before the group starts.
        recorder.SetContainer(GetContainer());
        recorder.BeginGroup();
    }

    internal override void EndGroup()
    {
        recorder.EndGroup();
        // Ending a group discards earlier pages and renders every recorded page again.
        BuildPages();
    }

    internal override void MoveTo(float x, float y)
    {
        recorder.MoveTo(x, y);
    }

    internal override void ClosePath()
    {
        recorder.ClosePath();
    }

    internal override void FinishSubpath(string value)
    {
        recorder.FinishSubpath(value);
    }

    internal override void DrawTextBox(RectangleF bounds, Pen pen, string text)
    {
        recorder.DrawTextBox(bounds, pen, text);
    }

    internal override void ApplyTransform(Matrix matrix)
    {
        recorder.ApplyTransform(matrix);
    }

    internal override void FillPath(GraphicsPath path)
    {
        recorder.FillPath(path);
    }

    internal override Pen GetPen()
    {
        return recorder.GetPen();
    }

    internal override void SetPen(Pen pen)
    {
        recorder.SetPen(pen);
    }

    internal override Brush GetBrush()
    {
        return recorder.GetBrush();
    }

    internal override void SetBrush(Brush value)
    {
        recorder.SetBrush(value);
    }

    internal override float GetScaleX()
    {
        return recorder.GetScaleX();
    }

    internal override void SetScaleX(float value)
    {
        recorder.SetScaleX(value);
    }

    internal override float GetScaleY()
    {
        return recorder.GetScaleY();
    }

    internal override void SetScaleY(float value)
    {
        recorder.SetScaleY(value);
    }

    internal override void DrawText(string text, float x, float y, List<AffineMatrix3> matrices)
    {
        // The recorder's segment is synced with this element's segment before the text is
        // recorded.
        recorder.SetSegment(GetSegment());
        recorder.DrawText(text, x, y, matrices);
    }

    internal override void DrawPath(GraphicsPath path)
    {
        recorder.DrawPath(path);
    }

    internal override void ClipToPath(GraphicsPath path)
    {
        recorder.ClipToPath(path);
    }

    internal override void DrawImage(PointF location, SizeF size, byte[] data)
    {
        recorder.DrawImage(location, size, data);
    }

    internal void DrawImage(PointF location, SizeF size, byte[] data, RectangleF sourceRect)
    {
        recorder.DrawImage(location, size, data, sourceRect);
    }

    internal override void DrawCachedImage(PointF location, SizeF size, string key, List<SizedItem> items, int index)
    {
        recorder.DrawCachedImage(location, size, key, items, index);
    }

    void IColorSetter.SetColor(int index, Color color, float alpha)
    {
        recorder.ApplyColor(index, color, alpha);
    }

    private void BuildPages()
    {
        pages.Clear();
        // Any container that is not a RenderSettingsBase gives null settings here.
        RenderSettingsBase settings = GetContainer() as RenderSettingsBase;
        ModeSetting mode = settings as ModeSetting;
        if (mode != null && mode.IsEnabled())
        {
            // In multi-page mode the pages list ends up with a single entry that holds the whole
            // TIFF.
            SaveMultiPageTiff(recorder.GetPoints(), mode);
            return;
        }
        for (int i = 0; i < recorder.GetPoints().Count; i++)
        {
            pages.Add(EncodePage(i, settings));
        }
    }

    private void SaveMultiPageTiff(List<SizedItem> items, ModeSetting mode)
    {
        // With no recorded pages, nothing is added and pages stays empty.
        if (items.Count == 0)
        {
            return;
        }
        using MemoryStream memoryStream = new MemoryStream();
        using ManagedImage firstImage = RenderPage(items[0], mode);
        using Bitmap bitmap = firstImage.GetBitmap();
        ImageCodecInfo imageEncoder = GetEncoder(ImageFormat.Tiff);
        EncoderParameters encoderParameters = new EncoderParameters(2);
        // The first frame is saved with the MultiFrame flag and opens the multi-frame file.
        encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (long)mode.GetMode());
        encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
        bitmap.Save(memoryStream, imageEncoder, encoderParameters);
        for (int i = 1; i < items.Count; i++)
        {
            encoderParameters = new EncoderParameters(2);
            // Each later frame is added with FrameDimensionPage, so it becomes a new page of the
            // same file.
            EncoderParameter encoderParameter = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
            EncoderParameter encoderParameter2 = new EncoderParameter(Encoder.Compression, (long)mode.GetMode());
            encoderParameters.Param[0] = encoderParameter2;
            encoderParameters.Param[1] = encoderParameter;
            using ManagedImage image = RenderPage(items[i], mode);
            bitmap.SaveAdd(image.GetBitmap(), encoderParameters);
        }
        // The Flush call finishes the file, so the stream is complete before its bytes are copied
        // out.
        EncoderParameter encoderParameter3 = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
        encoderParameters = new EncoderParameters(1);
        encoderParameters.Param[0] = encoderParameter3;
        bitmap.SaveAdd(encoderParameters);
        pages.Add(memoryStream.ToArray());
    }

    private static ImageCodecInfo GetEncoder(ImageFormat format)
    {
        // Returns null if no installed encoder matches the format's GUID.
        ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
        foreach (ImageCodecInfo imageCodecInfo in imageEncoders)
        {
            if (imageCodecInfo.FormatID == format.Guid)
            {
                return imageCodecInfo;
            }
        }
        return null;
    }

    private ManagedImage RenderPage(SizedItem item, RenderSettingsBase settings)
    {
        // Pixel size is the rounded item size times resolution over 96; for example, 96 wide at
        // 300 dpi gives 300 pixels.
        ManagedImage image = new ManagedImage((int)(item.GetRoundedWidth() * settings.GetResolution() / 96f), (int)(item.GetRoundedHeight() * settings.GetResolution() / 96f), settings.GetResolution(), settings.GetResolution());
        using GraphicsContext2 context = new GraphicsContext2(image);
        context.GetGraphics().SmoothingMode = settings.GetSmoothingMode();
        context.GetGraphics().InterpolationMode = settings.GetInterpolationMode();
        OutlinePainter painter = new OutlinePainter(outlineMode);
        Graphics graphics = context.GetGraphics();
        // Paint is called with a null bitmap.
        Bitmap bitmap = null;
        painter.Paint(item, graphics, bitmap);
        return image;
    }

    private byte[] EncodePage(int index, RenderSettingsBase settings)
    {
        using ManagedImage image = RenderPage(recorder.GetPoints()[index], settings);
        // A labelled page with enabled settings updates the name and may also be saved to a
        // clip-region entry.
        if (!string.IsNullOrEmpty(GetLabel()) && settings.GetEnabled())
        {
            name = ((recorder.GetStackDepth() > 1) ? string.Format(StringDecoder2.DecodeString(1579584182), GetLabel(), settings.ResourceName()) : string.Format(StringDecoder2.DecodeString(1580364280), GetLabel(), settings.ResourceName()));
            if (GetClipRegion() != null)
            {
                // With a stack depth over 1, the entry path includes the 1-based page number.
                string path = ((recorder.GetStackDepth() > 1) ? string.Format(StringDecoder2.DecodeString(1579586880), GetLabel(), index + 1, settings.ResourceName()) : string.Format(StringDecoder2.DecodeString(1580364280), GetLabel(), settings.ResourceName()));
                using (Stream destinationStream = GetClipRegion().CreateEntry(path).GetStream())
                {
                    image.Save7(destinationStream, settings.CreateBuffer());
                }
            }
        }
        using MemoryStream memoryStream = new MemoryStream();
        // Every page is always encoded to memory, whether or not it was also saved to an entry.
        image.Save7(memoryStream, settings.CreateBuffer());
        return memoryStream.ToArray();
    }
}
