/*
 * Base for raster image resources that learn their per-frame sizes from a stream. A subclass
 * supplies ReadFrames and may override ValidateStream and SupportsDirectSizes. LoadFrames runs
 * these in order and stores the frames. Unless direct sizes are supported, it records each frame's
 * size and sets the resource size to the last frame's. GetPageSize then answers by 1-based page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal abstract class ImageSizeReader : ImageResource
{
    private readonly string sourceName;
    private bool loaded;

    private List<ResizableBox> frames = new List<ResizableBox>();

    private List<Size> frameSizes = new List<Size>();

    internal abstract string GetFormatName();

    internal abstract List<ResizableBox> ReadFrames(System.IO.Stream stream, int frameIndex);

    internal ImageSizeReader(string name, string sourceName) : base(ImageResource.SourceKind.Raster, name)
    {
        this.sourceName = sourceName;
    }

    protected ImageSizeReader(string name, string sourceName, List<ResizableBox> frames, List<Size> frameSizes) : base(ImageResource.SourceKind.Raster, name)
    {
        this.sourceName = sourceName;
        this.frames = frames;
        this.frameSizes = frameSizes;
    }

    /// <summary>
    /// An ArgumentException from ValidateStream aborts quietly and OffsetToken propagates. Any
    /// other exception is swallowed, and loaded is then not set by this call.
    /// </summary>
    protected void LoadFrames(Stream stream, int frameIndex)
    {
        try
        {
            ValidateStream(stream);
        }
        catch (ArgumentException)
        {
            return;
        }
        try
        {
            frames = ReadFrames(stream, frameIndex);
            if (SupportsDirectSizes())
            {
                loaded = true;
            }
            else
            {
                foreach (ResizableBox current in frames)
                {
                    // Width and height are cast to int, which truncates toward zero: 12.7 becomes
                    // 12.
                    frameSizes.Add(new Size((int)current.GetWidth(), (int)current.GetHeight()));
                }
                if (frameSizes.Count > 0)
                {
                    SetSize(frameSizes[frameSizes.Count - 1]);
                }
                loaded = true;
            }
        }
        catch (OffsetToken ex)
        {
            throw ex;
        }
        catch (Exception)
        {
        }
    }

    internal bool IsLoaded()
    {
        return loaded;
    }

    internal void SetLoaded(bool value)
    {
        loaded = value;
    }

    internal string GetSourceName()
    {
        return sourceName;
    }

    internal List<ResizableBox> GetFrames()
    {
        return frames;
    }

    protected List<Size> GetFrameSizes()
    {
        return frameSizes;
    }

    internal virtual void ValidateStream(Stream stream)
    {
    }

    internal virtual bool SupportsDirectSizes()
    {
        return false;
    }

    /// <summary>
    /// int.MinValue is read as page 1. Example with three sizes: page 2 gives frameSizes[1], and
    /// page 5 gives GetSize(). Other pages below 1 index out of range.
    /// </summary>
    internal override Size GetPageSize(int pageNumber)
    {
        int num = (pageNumber == -2147483648) ? 1 : pageNumber;
        if (num > frameSizes.Count)
        {
            return GetSize();
        }
        return frameSizes[num - 1];
    }
}
