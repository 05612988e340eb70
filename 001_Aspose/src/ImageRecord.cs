/*
 * An in-memory image entry that holds the raw image bytes, a 16-byte digest, a reference count and
 * an image type code. WriteChunk passes incoming bytes through ImageLoader, which may replace them
 * with a converted form and fills an info array with type, height, width and resolution. The
 * stored bytes are then digested. BuildPacket copies the payload into a new PictureRecord, using
 * bpak for both resolutions, and ImageBytes reads its bytes from that packet.
 */
using System;
using System.IO;

internal sealed class ImageRecord : ImageSource2
{
    internal byte[] digest;

    internal byte[] imageData;

    internal int referenceCount;

    internal byte imageKind;

    internal ImageRecord()
    {
        // bpak starts at 96 and is used as both the x and y resolution in BuildPacket until
        // WriteChunk overwrites it from info[3].
        this.bpak = 96;
        // A new record starts with one reference.
        this.referenceCount = 1;
    }

    internal PictureRecord BuildPacket()
    {
        PictureRecord picture = new PictureRecord();
        picture.WriteChunk(this.GetPayload(), this.bpak, this.bpak, null);
        picture.SetCount(this.GetCount());
        return picture;
    }

    /// <summary>
    /// Every read builds a new PictureRecord and reloads the payload through it.
    /// </summary>
    internal override byte[] ImageBytes
    {
        get
        {
            return this.BuildPacket().ImageBytes;
        }
    }

    internal override byte GetFlags()
    {
        return byte.MaxValue;
    }

    internal override int GetCount()
    {
        return this.referenceCount;
    }

    internal override void SetCount(int count)
    {
        this.referenceCount = count;
    }

    internal override int ReadIndex(int delta)
    {
        // Adds delta and returns the new count; for example, a count of 1 with delta -1 returns 0.
        this.referenceCount += delta;
        return this.referenceCount;
    }

    internal override Aspose.Cells.Drawing.ImageType Format
    {
        get
        {
            return (Aspose.Cells.Drawing.ImageType)this.imageKind;
        }
    }

    internal override byte[] GetPayload()
    {
        return this.imageData;
    }

    internal override void SetData(byte[] data)
    {
        this.imageData = data;
    }

    internal override byte[] GetData()
    {
        return this.digest;
    }

    internal override bool IsCompressed()
    {
        return false;
    }

    /// <summary>
    /// This makes a deep copy of the digest (exactly 16 bytes) and of the image bytes. The
    /// reference count is not copied, so the target keeps its own.
    /// </summary>
    internal void CopyFrom(ImageRecord source)
    {
        this.Columns = source.Columns;
        this.bpai = source.bpai;
        this.bpak = source.bpak;
        this.imageKind = source.imageKind;
        if (source.digest != null)
        {
            this.digest = new byte[16];
            Array.Copy(source.digest, this.digest, 16);
        }
        if (source.imageData != null)
        {
            this.imageData = new byte[source.imageData.Length];
            Array.Copy(source.imageData, this.imageData, source.imageData.Length);
        }
    }

    internal override void WriteChunk(byte[] data, int xResolution, int yResolution, string source)
    {
        // Null data leaves the image bytes, kind and dimensions as they were, but replaces the
        // digest with a new 16-byte array.
        if (data == null)
        {
            this.digest = new byte[16];
            return;
        }
        using (MemoryStream memoryStream = new MemoryStream(data))
        {
            // Info layout as read here: [0] type code, [1] height, [2] width, [3] resolution; [4]
            // is not read.
            int[] info = new int[5];
            byte[] converted = ImageLoader.LoadImage(source, memoryStream, xResolution, yResolution, info);
            // When the loader returns converted bytes, they replace the input, so both the digest
            // and the stored payload are computed from the converted form.
            if (converted != null)
            {
                data = converted;
            }
            this.imageKind = (byte)info[0];
            int height = info[1];
            int width = info[2];
            byte[] hash = CompressionHelper.bzmm(data);
            this.digest = hash;
            this.imageData = data;
            this.bpak = info[3];
            this.Columns = width;
            this.bpai = height;
        }
    }
}
