/*
 * Holds a list of frames plus a RecordHeader11, and reads and writes them through a WebP
 * container. Load runs ChunkReader2 over the stream, which fills a DeviceState while frames are
 * produced, then copies that state's fields into the header. WriteTo does the reverse: it copies
 * header fields into a DeviceState, reusing the loaded one if there is one, then WebpEncoder
 * writes the container, each frame and the final RIFF size. CreateFromPixels encodes a single
 * lossy frame into memory and decodes it again through the stream constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

internal sealed class ImageFile2 : DisposableBase4
{
    private List<FrameHeader4> frames;
    /// <summary>
    /// Set only by Load; stays null for images built from width and height.
    /// </summary>
    private DeviceState state;
    private RecordHeader11 headerInfo;
    public ImageFile2(Stream stream) : this(new RecordHeader11())
    {
        this.Load(stream);
    }
    public ImageFile2(string filePath) : this(new RecordHeader11())
    {
        // FileMode.Open throws if the file does not exist. The file is closed once loading
        // finishes.
        using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
        {
            this.Load(fileStream);
        }
    }
    public ImageFile2(int width, int height, RecordHeader11 header) : this(header)
    {
        FrameHeader4 block = new FrameHeader4(width, height);
        this.AddFrame(block);
    }
    private ImageFile2(RecordHeader11 header)
    {
        frames = new List<FrameHeader4>();
        // A null header is replaced with a fresh one, so GetInfo never returns null.
        SetInfo(header ?? new RecordHeader11());
    }
    internal bool HasExtendedHeader()
    {
        return this.state != null && this.state.IsSelected();
    }
    /// <summary>
    /// Height is kept in the state's index field; 0 when no state was loaded.
    /// </summary>
    internal int GetHeight()
    {
        if (state == null)
        {
            return 0;
        }
        return state.GetIndex() == 0
            ? 0 : this.state.GetIndex();
    }
    /// <summary>
    /// 0 when no state was loaded.
    /// </summary>
    internal int GetWidth()
    {
        if (state == null)
        {
            return 0;
        }
        return state.GetWidth() == 0
            ? 0 : this.state.GetWidth();
    }
    internal RecordHeader11 GetInfo()
    {
        return this.headerInfo;
    }
    private void SetInfo(RecordHeader11 header)
    {
        headerInfo = header;
    }
    internal int GetFrameCount()
    {
        return this.frames.Count;
    }
    internal void AddFrame(FrameHeader4 block)
    {
        if (block == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580361089));
        }
        this.frames.Add(block);
    }
    internal void ClearFrames()
    {
        this.frames.Clear();
    }
    /// <summary>
    /// Only the first frame is used. Each pixel element is expanded by BitConverter.GetBytes in
    /// machine byte order, so the length is the element count times the element size.
    /// </summary>
    public byte[] ToBytes()
    {
        if (this.frames.Count == 0)
        {
            throw new ImageFormatException(StringDecoder2.GetString(1580361114));
        }
        return this.frames[0].pixelBuffer.SelectMany(BitConverter.GetBytes).ToArray();
    }
    public byte[][] GetAllFrameBytes()
    {
        // Only a loaded image whose state is selected can export all frames; one byte array per
        // frame, in frame order.
        if (this.state == null || !this.state.IsSelected())
        {
            throw new ImageFormatException(StringDecoder2.GetString(1580361140));
        }
        var result = new byte[this.frames.Count][];

        for (int i = 0; i < this.frames.Count; i++)
        {
            result[i] = this.frames[i].pixelBuffer.SelectMany(BitConverter.GetBytes).ToArray();
        }

        return result;
    }
    public void Save(string filePath)
    {
        using (FileStream fileStream = File.Create(filePath))
        {
            this.WriteTo(fileStream);
        }
    }
    /// <summary>
    /// Rewinds the stream to the start after writing so the caller can read it back; this needs a
    /// seekable stream.
    /// </summary>
    public void Save(Stream out_)
    {
        WriteTo(out_);
        out_.Seek(0, SeekOrigin.Begin);
    }
    private void WriteTo(Stream out_)
    {
        // Reusing the loaded state keeps any fields that the header does not overwrite below.
        var info = state != null ? this.state : new DeviceState();
        var header = GetInfo();
        info.SetReady(header.GetFlag());
        info.SetWidth(GetWidth());
        info.SetIndex(GetHeight());
        info.SetRatio(header.GetScale());
        info.SetDelay(header.GetCount());
        info.SetPayload(header.GetData());
        // Visible exactly when the header count is above 0. Visible or selected images switch to
        // the extended chunk type.
        info.SetVisible(header.GetCount() > 0);

        if (info.IsVisible() || info.IsSelected())
        {
            info.SetSource(WebpChunkType.Extended);
        }

        if (info.IsSelected())
        {
            // These narrowing casts wrap silently, e.g. a code of 65535 becomes -1 as a short;
            // Load casts back the other way.
            info.SetLimit((int)header.GetIdentifier());
            info.SetCode((short)header.GetCode());
        }

        var ew = new WebpEncoder(out_, info);

        // The container is written first, then every non-null frame, and FinalizeRiffSize comes
        // last, after all the data is written.
        ew.WriteContainer();

        foreach (var block in this.frames)
        {
            if (block != null)
            {
                using (PixelLayer bw = new PixelLayer())
                {
                    bw.CopyFromBuffer(block);
                    ew.EncodeImage(bw);
                }
            }
        }

        ew.FinalizeRiffSize();
    }
    public static ImageFile2 CreateFromPixels(int w, int h, int[] data)
    {
        return CreateFromPixels(w, h, data, false);
    }
    public static ImageFile2 CreateFromPixels(int w, int h, int[] data, bool grayscale)
    {
        // Only the dimensions are checked here, not the length of data.
        if (w <= 0 || h <= 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580360790));
        }

        var info = new DeviceState();
        // Fixed settings for a single lossy frame: ratio 80, not selected, not visible.
        info.SetReady(grayscale);
        info.SetSelected(false);
        info.SetActive(true);
        info.SetWidth(w);
        info.SetIndex(h);
        info.SetSource(WebpChunkType.Lossy);
        info.SetRatio(80);
        info.SetVisible(false);

        using (Stream ms = new MemoryStream())
        {
            WebpEncoder ew;
            ew = new WebpEncoder(ms, info);
            ew.WriteContainer();

            using (var block = new PixelLayer())
            {
                block.LoadPixels(w, h, data);
                ew.EncodeImage(block);
            }

            ew.FinalizeRiffSize();
            ms.Position = 0;

            // The result is rebuilt by decoding the bytes just written, so its state and header
            // are the ones the reader produces.
            return new ImageFile2(ms);
        }
    }
    protected override void OnDisposing()
    {
        base.OnDisposing();
        // After disposal the list is null, so any later frame access throws
        // NullReferenceException.
        frames.Clear();
        frames = null;
    }

    private void Load(Stream stream)
    {
        // Reading always starts at the beginning, whatever the stream's position, so the stream
        // must be seekable.
        stream.Seek(0, SeekOrigin.Begin);

        FrameHeader4 f = null;
        var info = new DeviceState();

        using (var results = new ChunkReader2(stream, info).GetEnumerator())
        {
            while (results.MoveNext())
            {
                var s = new FrameHeader4(results.Current);

                f = s;

                this.AddFrame(f);
            }
        }

        // The state is assigned only after enumeration ends, because ChunkReader2 fills it while
        // it reads.
        state = info;

        RecordHeader11 header = GetInfo();

        // Copies the decoded state into the header; these are the same fields WriteTo copies back.
        header.SetIdentifier((uint)info.GetLimit());
        header.SetCode((ushort)info.GetCode());
        header.SetFlag(info.IsReady());
        header.SetScale(info.GetRatio());
        header.SetCount(info.GetDelay());
        header.SetData(info.GetPayload());
    }
}
