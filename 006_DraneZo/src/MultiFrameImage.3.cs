/*
 * Wraps an image source as a set of frames, one per page the header reports and always at least
 * one, and fans most operations out to them. Both constructors hand the stream to a
 * ProfileReference and call LoadFrames, which parses the header and takes width and height from
 * it; each then sets a cursor at frame 0. Writing, Apply, pixel writes and the frame count touch
 * only the primary frame, while the other operations loop over every frame. Methods that loop by
 * index check disposal first and wrap a frame's exception with that frame's index.
 */
using System;
using System.IO;

internal sealed class MultiFrameImage : LayerBase
{
    /// <summary>
    /// Image-level size from the header; each frame reports its own size, which PaintScaled relies
    /// on.
    /// </summary>
    private int width;
    private int height;
    private ImageHeader header;
    private ImageFrame[] frames;
    /// <summary>
    /// Always frames[0]; LoadFrames sets it together with frames.
    /// </summary>
    private ImageFrame primaryFrame;

    public MultiFrameImage(string fileName)
    {
        // The file stream is closed here only if loading fails; after a successful load it is not
        // closed by this constructor.
        FileStream fileStream = File.OpenRead(fileName);
        try
        {
            // BaseStream is the file stream itself, so the source reads the file directly.
            SetSource(new ProfileReference(new BinaryReader(fileStream).BaseStream));
            LoadFrames();
        }
        catch
        {
            fileStream.Dispose();
            throw;
        }
        SetCursor(new FrameCursor(this, 0));
    }
    /// <summary>
    /// Unlike the file constructor, this one never disposes the stream, even when loading fails.
    /// </summary>
    public MultiFrameImage(Stream inputStream)
    {
        SetSource(new ProfileReference(inputStream));
        LoadFrames();
        SetCursor(new FrameCursor(this, 0));
    }
    /// <summary>
    /// Stops at the first invalid frame and returns false; it returns true only when every frame is
    /// valid.
    /// </summary>
    public sealed override bool IsValid()
    {
        ImageFrame[] allFrames = GetFrames();
        bool valid = true;
        for (int i = 0; i < allFrames.Length; i++)
        {
            valid = allFrames[i].IsValid();
            if (!valid)
            {
                break;
            }
        }
        return valid;
    }
    public ImageHeader GetHeader()
    {
        return this.header;
    }
    public ImageFrame[] GetFrames()
    {
        return this.frames;
    }
    public ImageFrame GetPrimaryFrame()
    {
        return this.primaryFrame;
    }
    public int GetPrimaryCount()
    {
        return GetPrimaryFrame().GetCount();
    }
    public override int GetWidth()
    {
        return this.width;
    }
    public override int GetHeight()
    {
        return this.height;
    }
    /// <summary>
    /// Asks the primary frame, so this is not the length of the frames array.
    /// </summary>
    public override int GetFrameCount()
    {
        return GetPrimaryFrame().GetFrameCount();
    }
    public Stream OpenStream()
    {
        return GetSource().GetStream();
    }
    /// <summary>
    /// Names each frame by its 1-based position followed by suffix; a suffix of ".png" gives
    /// "1.png", "2.png" and so on.
    /// </summary>
    public void WriteFramesNamed(string suffix, SaveOptions options)
    {
        var i = 1;
        foreach (var frame in GetFrames())
        {
            frame.WriteToStream(i.ToString() + suffix, options);
            i++;
        }
    }
    /// <summary>
    /// Writes only the primary frame over its default region; WriteFramesNamed writes them all.
    /// </summary>
    public override void WriteToStream(string name, SaveOptions options)
    {
        GetPrimaryFrame().WriteToStream(name, options, ImageRegion.CreateDefault());
    }
    /// <summary>
    /// Reads the field directly and does no disposal check, unlike the Paint methods.
    /// </summary>
    public override void RenderAll(DrawParameters parameters, int index, ActionOwner owner)
    {
        foreach (var frame in frames)
        {
            frame.Render(parameters, index, owner);
        }
    }
    public sealed override void FlushAll()
    {
        foreach (ImageFrame frame in GetFrames())
        {
            frame.FlushAll();
        }
    }
    /// <summary>
    /// Only the primary frame is changed; ApplyToAll covers every frame.
    /// </summary>
    public override void Apply(Brush brush)
    {
        GetPrimaryFrame().Apply(brush);
    }
    public void ApplyToAll(Brush brush)
    {
        foreach (var frame in GetFrames())
        {
            frame.Apply(brush);
        }
    }
    public override void ApplyFrameSettings(float value, bool flag, Matrix2 matrix)
    {
        foreach (var frame in GetFrames())
        {
            frame.ApplyFrameSettings(value, flag, matrix);
        }
    }
    public override void PaintAt(int x, int y, BitmapSource source)
    {
        EnsureNotDisposed();
        foreach (var frame in GetFrames())
        {
            frame.PaintAt(x, y, source);
        }
    }
    public override void PaintAt(int x, int y, RasterSource source)
    {
        EnsureNotDisposed();
        foreach (var frame in GetFrames())
        {
            frame.PaintAt(x, y, source);
        }
    }
    public override void PaintOverlayAt(int index, BitmapSource source)
    {
        EnsureNotDisposed();
        foreach (var frame in GetFrames())
        {
            frame.PaintOverlayAt(index, source);
        }
    }
    public override void PaintUnderlayAt(int index, BitmapSource source)
    {
        EnsureNotDisposed();
        foreach (var frame in GetFrames())
        {
            frame.PaintUnderlayAt(index, source);
        }
    }
    /// <summary>
    /// shiftX and shiftY are in whole-image units and are rescaled to each frame's size, rounding
    /// half up. Example: image width 200 and shiftX 50 give a scale of 0.25. A 102-pixel-wide frame
    /// then gets 0.25*102+0.5 = 26, and a 100-pixel one gets 25.
    /// </summary>
    public void PaintScaled(int shiftX, int shiftY, BitmapSource source)
    {
        double scaleWidth = ((double)shiftX) / GetWidth();
        double scaleHeight = ((double)shiftY) / GetHeight();
        foreach (var item in GetFrames())
        {
            var newShiftX = (int)(scaleWidth * item.GetWidth() + 0.5);
            var newShiftY = (int)(scaleHeight * item.GetHeight() + 0.5);
            item.PaintAt(newShiftX, newShiftY, source);
        }
    }
    public override void ConfigureFrom(ImageRegion region)
    {
        EnsureNotDisposed();
        // Rejects empty regions and any negative position or size before a frame is touched.
        if (region.IsEmpty() || region.GetX() < 0 || region.GetY() < 0 || region.GetWidth() < 0 || region.GetHeight() < 0)
        {
            throw new ArgumentException(StringTable.GetString(-881627760), StringTable.GetString(-881627523));
        }
        // Frames are changed in order with no rollback. If frame i throws, the frames before it
        // keep the change, and the exception names i.
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].ConfigureFrom(region);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627530) + i, ex);
            }
        }
    }
    /// <summary>
    /// Same per-frame pattern as ConfigureFrom: check disposal, change each frame, and wrap a
    /// failure with its index.
    /// </summary>
    public override void Commit()
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Commit();
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627604) + i, ex);
            }
        }
    }
    public override void SetOpacity(byte opacity)
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetOpacity(opacity);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627620) + i, ex);
            }
        }
    }
    public override void Reset()
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Reset();
            }
            catch (Exception ex)
            {
                // SetOpacity, Reset and SetAngle share one message key, so only the index and
                // inner exception tell their failures apart.
                throw new FrameOperationException(StringTable.GetString(-881627620) + i, ex);
            }
        }
    }
    public override void SetAngle(double angle)
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetAngle(angle);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627620) + i, ex);
            }
        }
    }
    public override void ConfigureRegion(int x, int y, int regionWidth, int regionHeight)
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].ConfigureRegion(x, y, regionWidth, regionHeight);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627530) + i, ex);
            }
        }
    }
    public override void SetIndex(int index)
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetIndex(index);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627454) + i, ex);
            }
        }
    }
    public override void SetWeight(float weight)
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetWeight(weight);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627471) + i, ex);
            }
        }
    }
    public override void SetRgb(float red, float green, float blue)
    {
        EnsureNotDisposed();
        for (var i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetRgb(red, green, blue);
            }
            catch (Exception ex)
            {
                throw new FrameOperationException(StringTable.GetString(-881627286) + i, ex);
            }
        }
    }
    public override void SetGray(float gray)
    {
        // Goes through SetRgb, so a failure is reported with SetRgb's message.
        SetRgb(gray, gray, gray);
    }
    /// <summary>
    /// Pixel writes go to the primary frame only.
    /// </summary>
    protected override void ApplyPixels(ImageRegion region, int[] pixels)
    {
        EnsureNotDisposed();
        GetPrimaryFrame().WritePixels(region, pixels);
    }
    private void LoadFrames()
    {
        // Checked before parsing, so a missing stream is reported as ArgumentNullException.
        if (GetSource().GetStream() == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-881627326));
        }
        // The header is parsed only once; a header that is already set is reused.
        if (header == null)
        {
            header = new ImageHeader(GetSource().GetStream());
            header.Parse();
        }
        height = GetHeader().GetHeight();
        width = GetHeader().GetWidth();
        // A page count of zero or less still yields one frame, so frames[0] below always exists.
        int pages = 1;
        if (header.GetPageCount() > 0)
        {
            pages = header.GetPageCount();
        }
        frames = new ImageFrame[pages];
        for (int i = 0; i < pages; i++)
        {
            frames[i] = new ImageFrame(this, i);
        }
        primaryFrame = frames[0];
    }
}
