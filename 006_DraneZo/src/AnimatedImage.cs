using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Keeps the frames and the header that Load reads. Settings are held separately and copied into
/// the header on every save.
/// </summary>
internal sealed class AnimatedImage : ImageBase
{
    private System.Collections.Generic.List<Frame> Frames;
    private ImageHeader m_gifheader;
    private ImageSettings m_settings;

    public AnimatedImage(Stream stream) : this(new ImageSettings())
    {
        // Load rewinds to offset 0 before reading, so the stream must be seekable and its current
        // position is ignored.
        Load(stream);
    }

    public AnimatedImage(string filename) : this(new ImageSettings())
    {
        // FileMode.Open throws if the file does not exist. The file is closed as soon as loading
        // finishes.
        using (FileStream stream = new FileStream(filename, FileMode.Open))
            Load(stream);
    }

    public AnimatedImage(int Width, int Height, ImageSettings info) : this(info)
    {
        Frame frame = new Frame(Width, Height);
        AddFrame(frame);
    }


    // ------------------------------ Private ------------------------------
    private AnimatedImage(ImageSettings info)
    {
        Frames = new System.Collections.Generic.List<Frame>();
        // A null settings argument falls back to defaults, so GetSettings never returns null.
        SetSettings(info ?? new ImageSettings());
    }

    /// <summary>
    /// Get a value indicating whether or not the image is animated.
    /// </summary>
    public bool IsAnimated()
    {
        return m_gifheader != null && m_gifheader.czvs();
    }

    /// <summary>
    /// Get the height in pixels of the loaded image.
    /// </summary>
    public int GetHeight()
    {
        // Returns zero instead of throwing when no header has been loaded.
        return m_gifheader == null ? 0 : m_gifheader.czvw();
    }

    /// <summary>
    /// Get the width in pixels of the loaded image.
    /// </summary>
    public int GetWidth()
    {
        return m_gifheader == null ? 0 : m_gifheader.czvu();
    }

    /// <summary>
    /// Get the settings of the image.
    /// </summary>
    public ImageSettings GetSettings()
    {
        return this.m_settings;
    }

    private void SetSettings(ImageSettings info)
    {
        this.m_settings = info;
    }

    /// <summary>
    /// Get the count of frames in the image.
    /// </summary>
    public int GetFrameCount()
    {
        return Frames.Count;
    }


    // Internal methods

    internal void AddFrame(Frame item)
    {
        if (item == null)
            throw new ArgumentNullException("item");
        Frames.Add(item);
    }

    internal void ClearFrames()
    {
        Frames.Clear();
    }


    // User-level methods

    /// <summary>
    /// Method to read the first frame as a ready Bitmap.
    /// Will work on a multi-frame image, but only return the first frame.
    /// </summary>
    public Bitmap ToBitmap()
    {
        // The bitmap takes the header's size, and the first frame's pixels are copied over that
        // whole rectangle.
        if (Frames.Count == 0)
            throw new ImageException("No frames to fetch.");

        Bitmap bitmapSource = new Bitmap(this.m_gifheader.czvu(), m_gifheader.czvw());
        int[] buffer = null;

        int[] colors = Frames[0].czgr;
        Rect regionToLock = new Rect(0, 0, m_gifheader.czvu(), m_gifheader.czvw());
        buffer = colors;
        PixelCopier.cceh(bitmapSource, buffer, regionToLock);

        return bitmapSource;
    }

    /// <summary>
    /// Method to read array of frames as Bitmaps
    /// </summary>
    public Bitmap[] ToBitmaps()
    {
        // Single-frame images are rejected here. Use ToBitmap for those.
        if (m_gifheader == null || !m_gifheader.czvs())
            throw new ImageException("Image is not animated!");

        Bitmap[] frames = new Bitmap[Frames.Count];

        for (int i = 0; i < Frames.Count; i++)
        {
            Bitmap bitmapSource = new Bitmap(m_gifheader.czvu(), m_gifheader.czvw());
            int[] colors = Frames[i].czgr;
            Rect regionToLock = new Rect(0, 0, m_gifheader.czvu(), m_gifheader.czvw());
            PixelCopier.cceh(bitmapSource, colors, regionToLock);

            frames[i] = bitmapSource;
        }

        return frames;
    }

    /// <summary>
    /// Save the image to a file.
    /// </summary>
    public void Save(string filename)
    {
        using (FileStream file = File.Create(filename))
            WriteToStream(file);
    }

    /// <summary>
    /// Save the image to a stream.
    /// </summary>
    public void Save(Stream stream)
    {
        WriteToStream(stream);
        // Leaves the stream at offset 0 so the caller can read back what was written. This needs a
        // seekable stream. The file overload does not rewind.
        stream.Seek(0, SeekOrigin.Begin);
    }

    // Subcall on saving
    private void WriteToStream(Stream stream)
    {
        // Saving an image that was never loaded starts from a fresh header.
        ImageHeader temp = m_gifheader == null ? new ImageHeader() : m_gifheader;
        ImageSettings info = GetSettings();

        // Copy over the settings for a re-save
        temp.czvj(info.enuf());
        temp.czvv(GetWidth());
        temp.czvx(GetHeight());
        temp.czxh(info.enuh());
        temp.czwz(info.enuo());
        temp.czxb(info.enuq());

        temp.czvl(info.enuo() > 0);

        // Always write in extended form
        if (temp.czvk() || temp.czvs())
            temp.czvz(WebpChunk.Extended);

        if (temp.czvs())
        {
            // These two values are written only when the header is marked animated. The casts
            // narrow them to int and short.
            temp.czwp((int)info.enul());
            temp.czwr((short)info.enuj());
        }

        ImageWriter writer = new ImageWriter(stream, temp);

        // First write the file signature
        writer.bwnk();

        // Write the frames (only if the collection is valid!)
        foreach (Frame frame in Frames)
        {
            // Null entries are skipped instead of failing the save.
            if (frame != null)
            {
                // Each FrameData is disposed right after it is written, so only one is held at a
                // time.
                using (FrameData frameInfo = new FrameData())
                {
                    frameInfo.asoy(frame);
                    writer.bwnl(frameInfo);
                }
            }
        }

        // Finally, need to write the trailer
        writer.bwnm();
    }

    // Static helpers 
    public static AnimatedImage FromBitmap(Bitmap bitmap)
    {
        return FromBitmap(bitmap, false);
    }

    public static AnimatedImage FromBitmap(Bitmap bitmap, bool interlace)
    {
        // A null, zero-width or zero-height bitmap is rejected before anything is written.
        if (bitmap == null || bitmap.Width <= 0 || bitmap.Height <= 0)
            throw new ArgumentException("Bitmap is empty");

        // Only 32bpp ARGB is accepted, so convert other formats before calling.
        if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
            throw new ArgumentException("Bitmap is not a supported format");

        // Create an 'empty' image 
        ImageHeader temp = new ImageHeader();
        temp.czvj(interlace);
        temp.czvt(false);
        temp.czvn(true);
        temp.czvv(bitmap.Width);
        temp.czvx(bitmap.Height);
        temp.czvz(WebpChunk.Lossy);
        temp.czxh(80.0F);
        temp.czvl(false);

        // The bitmap is encoded into memory and then loaded back, so the result holds frames
        // exactly as Load produces them.
        using (MemoryStream ms = new MemoryStream())
        {
            ImageWriter writer = new ImageWriter(ms, temp);

            // First write the file signature.
            writer.bwnk();

            Rect regionToLock = new Rect(0, 0, bitmap.Width, bitmap.Height);
            int[] colors = new int[bitmap.Width * bitmap.Height];
            PixelCopier.cceg(bitmap, colors, regionToLock);

            using (FrameData frame = new FrameData())
            {
                frame.asox(bitmap.Width, bitmap.Height, colors);
                writer.bwnl(frame);
            }

            writer.bwnm();

            ms.Position = 0;
            // The constructor reads the whole stream before the using block disposes it.
            return new AnimatedImage(ms);
        }
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        Frames.Clear();
        // After disposal Frames is null, so the frame methods throw NullReferenceException.
        Frames = null;
    }

    // Subcall on loading
    private void Load(Stream stream)
    {
        stream.Seek(0, SeekOrigin.Begin);

        ImageHeader header = new ImageHeader();
        foreach (FrameData item in new FrameReader(stream, header))
        {
            Frame frame = new Frame(item);
            AddFrame(frame);
        }

        // The reader fills the header while it enumerates, so the header is stored only after
        // every frame has been read.
        m_gifheader = header;

        ImageSettings info = GetSettings(); // fetch the settings object to store the global info read from the image
        info.enun((uint)header.czwo());
        info.enuk((ushort)header.czwq());
        info.enug(header.czvi());
        info.enui(header.czxg());
        info.enup(header.czwy());
        info.enur(header.czxa());
    }
}
