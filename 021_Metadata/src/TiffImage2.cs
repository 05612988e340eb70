using System.IO;
using GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Provides TIFF IFD metadata read and write methods.
/// </summary>
internal class TiffImage2 : BinaryStreamBase
{
    /// <summary>
    /// The offset.
    /// </summary>
    private readonly long offset;

    /// <summary>
    /// The root directory.
    /// </summary>
    private readonly RootDirectory rootDirectory;

    /// <summary>
    /// The IFD reader.
    /// </summary>
    private IfdReader reader;

    /// <summary>
    /// The IFD info.
    /// </summary>
    private TreeNode2[] directories;

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffImage2"/> class.
    /// </summary>
    /// <param name="stream">
    /// The stream.
    /// </param>
    /// <param name="offset">
    /// The offset.
    /// </param>
    /// <param name="byteOrder">
    /// The byte order.
    /// </param>
    public TiffImage2(Stream stream, long offset, GalnoRas.Metadata.Common.ByteOrder byteOrder)
        : base(stream, TiffValueHelper.DefaultEncoding, byteOrder)
    {
        this.offset = offset;
        // Built after the base constructor so IsBigEndian reflects the byte order already chosen;
        // it is not rebuilt when the stream changes.
        this.rootDirectory = new RootDirectory(this.IsBigEndian());
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffImage2"/> class.
    /// </summary>
    /// <param name="stream">
    /// The stream.
    /// </param>
    /// <param name="offset">
    /// The offset.
    /// </param>
    public TiffImage2(Stream stream, long offset)
        : base(stream, TiffValueHelper.DefaultEncoding, ByteOrderDetector2.ecv(stream, offset))
    {
        this.offset = offset;
        this.rootDirectory = new RootDirectory(this.IsBigEndian());
    }

    /// <summary>
    /// Gets the root directory.
    /// </summary>
    ///
    /// <returns>
    /// The root directory.
    /// </returns>
    public RootDirectory GetRootDirectory()
    {
        return this.rootDirectory;
    }

    /// <summary>
    /// Changes the stream to a different stream.
    /// </summary>
    public override Stream ActiveStream
    {
        set
        {
            base.ActiveStream = value;
            // The cached reader and directory list were built over the old stream, so both are
            // dropped and rebuilt from the new one on next use.
            this.ClearBuffers();
        }
    }

    /// <summary>
    /// Gets all info of the all IFDs.
    /// </summary>
    /// <returns>
    /// The IFD info.
    /// </returns>
    public TreeNode2[] GetTagDirectories()
    {
        // Directories are read once and cached until ClearBuffers runs; later edits to the stream
        // are not seen before that.
        if (this.directories == null)
        {
            this.directories = this.GetIfdReader().lah();
        }

        return this.directories;
    }

    /// <summary>
    /// Reads info of the IFD by index.
    /// </summary>
    /// <param name="index">
    /// The index of the IFD.
    /// </param>
    /// <returns>
    /// The IFD info.
    /// </returns>
    public TiffTagCollection GetDirectoryAt(uint index)
    {
        return this.GetIfdReader().fdn(index);
    }

    /// <summary>
    /// Reads an IFD tag by ID from all IFDs.
    /// </summary>
    /// <param name="tagid">
    /// The ID of the tag.
    /// </param>
    /// <param name="readValue">
    /// If true - read tag value.
    /// </param>
    /// <returns>
    /// The IFD tag.
    /// </returns>
    public TiffTagEntry FindTag(TiffTagID tagid, bool readValue)
    {
        // The first directory holding the tag wins, so a tag repeated in a later directory is
        // never returned here.
        TiffTagEntry tag = TiffImage2.FindTag(this.GetTagDirectories(), tagid);
        if (tag != null && readValue)
        {
            this.LoadTagData(tag);
        }

        return tag;
    }

    /// <summary>
    /// Reads the tag value.
    /// </summary>
    /// <param name="tag">
    /// The tag.
    /// </param>
    public void LoadTagData(TiffTagEntry tag)
    {
        // Only values stored outside the entry need a seek; inline values are already in the tag
        // and the stream position is left as it was.
        if (tag.IsExternal())
        {
            // The stored value offset is relative to the start of the TIFF data, so it is added to
            // this.offset before seeking.
            this.ActiveStream.Seek(this.offset + TiffValueHelper.ReadValueOffset(tag, (ByteOrderConverter)this.GetConverter()), SeekOrigin.Begin);
            long byteSize = tag.GetByteSize();
            // Never reads past the stream end: with 100 bytes declared and 40 left, 40 bytes are
            // read; a negative size gives an empty array.
            long available = System.Math.Max(0L, this.ActiveStream.Length - this.ActiveStream.Position);
            byte[] value = new byte[(int)System.Math.Min(System.Math.Max(0L, byteSize), available)];
            this.ActiveStream.Read(value, 0, value.Length);
            tag.SetExtraBytes(value);
        }
    }

    /// <summary>
    /// Reads an IFD tag by ID from all IFDs.
    /// </summary>
    /// <param name="tagid">
    /// The tag id.
    /// </param>
    /// <param name="readValue">
    /// The read Value.
    /// </param>
    /// <returns>
    /// The IFD tag.
    /// </returns>
    public MetadataEntry FindTagValue(TiffTagID tagid, bool readValue)
    {
        // The tag value itself is not loaded here; readValue only controls the bounds check on the
        // sub-directory.
        TiffTagEntry tag = this.FindTag(tagid, false);

        if (tag == null)
        {
            return null;
        }

        return this.ReadSubDirectory(tag, readValue);
    }

    /// <summary>
    /// Gets offset of the last structure (IFD item or IFD tag value) in an IFD group.
    /// </summary>
    /// <param name="ifdinfo">
    /// The IFD info.
    /// </param>
    /// <returns>
    /// The structure offset.
    /// </returns>
    public long ComputeMaxOffset(INode ifdinfo)
    {
        // Starts at zero, so a directory with no tags gives 0.
        long offset = 0;

        foreach (TiffTagEntry item in ifdinfo.CurrentOffset.GetTags())
        {
            this.LoadTagData(item);

            // After an external value is read the position sits at its end, so the largest
            // position marks the end of the furthest value.
            offset = System.Math.Max(offset, this.ActiveStream.Position);
        }

        return offset;
    }

    /// <summary>
    /// Writes the IFD info.
    /// </summary>
    /// <param name="ifdinfo">
    /// The IFD info.
    /// </param>
    protected void RunFlagProcessor(ContentValidator ifdinfo)
    {
        AttachmentSynchronizer writer = this.GetIfdReader().fdn();
        // The layout is written only when Synchronize reports a change.
        if (writer.Synchronize(ifdinfo, default(FlagOption)))
        {
            ExifLayoutWriter writerIfd = new ExifLayoutWriter(writer, this.ActiveStream, this.GetConverter());
            writerIfd.kkj();
        }
    }

    /// <summary>
    /// Reads an IFD tag by ID from a set of IFDs.
    /// </summary>
    /// <param name="ifds">
    /// The IFD info.
    /// </param>
    /// <param name="tagid">
    /// The ID of an IFD tag.
    /// </param>
    /// <returns>
    /// The IFD tag.
    /// </returns>
    private static TiffTagEntry FindTag(TreeNode2[] ifds, TiffTagID tagid)
    {
        // Directories are searched in the order given and the search stops at the first hit.
        foreach (TreeNode2 ifd in ifds)
        {
            TiffTagEntry tag = ifd.CurrentOffset.FindTag(tagid);
            if (tag != null)
            {
                return tag;
            }
        }

        return null;
    }

    /// <summary>
    /// Reads the IFD that a tag points to.
    /// </summary>
    /// <param name="tag">
    /// The tag.
    /// </param>
    /// <param name="readValue">
    /// The read value.
    /// </param>
    /// <returns>
    /// The IFD.
    /// </returns>
    private MetadataEntry ReadSubDirectory(TiffTagEntry tag, bool readValue)
    {
        // The tag must point to a sub-directory; any other tag throws here.
        ArgumentGuard.ThrowIfFalse(tag.IsExtendedTag(), StringTable.GetTagName(-510299207));

        MetadataEntry item = this.GetIfdReader().fdn((TreeNode2)null, tag);

        if (readValue)
        {
            // Any tag value that ends past the sub-directory end, measured from this.offset, is
            // rejected with the tag id in the message.
            if (this.ComputeMaxOffset((INode)item) > this.offset + item.EndOffset())
            {
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510299956) + tag.GetTagId().ToString());
            }
        }

        return item;
    }

    /// <summary>
    /// Initializes the IFD reader.
    /// </summary>
    /// <returns>
    /// The IFD reader.
    /// </returns>
    private IfdReader GetIfdReader()
    {
        // Created on first use over the current ActiveStream and reused until ClearBuffers resets
        // it.
        if (this.reader == null)
        {
            this.reader = new IfdReader(this.offset, this.ActiveStream, this.GetConverter());
        }

        return this.reader;
    }

    /// <summary>
    /// Clears internal buffers.
    /// </summary>
    private void ClearBuffers()
    {
        this.reader = null;
        this.directories = null;
    }
}
