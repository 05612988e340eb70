/// <summary>
/// Represents a TIFF IFD structure.
/// </summary>
internal sealed class TagEntry : AlignedBlock, IValueSource
{
    /// <summary>
    /// The tag number.
    /// </summary>
    private readonly int number;

    /// <summary>
    /// The reader.
    /// </summary>
    private readonly TagCollectionReader reader;

    /// <summary>
    /// The parent IFD.
    /// </summary>
    private TagEntry parent;

    /// <summary>
    /// Initializes a new instance of the <see cref="TagEntry"/> class.
    /// </summary>
    /// <param name="offset">
    /// The offset.
    /// </param>
    /// <param name="number">
    /// The tag number.
    /// </param>
    /// <param name="reader">
    /// A reader.
    /// </param>
    public TagEntry(uint offset, int number, TagCollectionReader reader)
        : base(offset)
    {
        this.number = number;
        this.reader = reader;
    }

    /// <summary>
    /// Gets the value kind.
    /// </summary>
    public override ValueKind2 GetAlignment
    {
        get
        {
            return ValueKind2.Directory;
        }
    }

    /// <summary>
    /// Gets the length of the structure.
    /// </summary>
    public override uint GetLength
    {
        get
        {
            // Recomputed on each call from the live entry count, so adding or removing tags
            // changes the length at once.
            return RawTagHelper.GetEntryOffset(this.EntryCount);
        }
    }

    /// <summary>
    /// Gets the tag number.
    /// </summary>
    /// <returns>
    /// The tag number.
    /// </returns>
    public int GetTagId()
    {
        return this.number;
    }

    /// <summary>
    /// Gets the reader.
    /// </summary>
    public TagCollectionReader Reader
    {
        get
        {
            return this.reader;
        }
    }

    /// <summary>
    /// Gets the tag count of the current IFD structure.
    /// </summary>
    public ushort EntryCount
    {
        get
        {
            // The cast keeps only the low 16 bits, so more than 65535 tags would wrap.
            return (ushort)this.Reader.GetTags().Count;
        }
    }

    /// <summary>
    /// Gets the offset of the parent IFD.
    /// </summary>
    /// <returns>
    /// The offset, or 0 if there is no parent.
    /// </returns>
    public uint GetParentOffset()
    {
        // 0 stands for no parent, so a caller cannot tell a root directory from one whose parent
        // is at offset 0.
        if (this.GetParent() != null)
        {
            return this.GetParent().Offset;
        }

        return 0;
    }

    /// <summary>
    /// Gets a value indicating whether the structure holds other structures.
    /// </summary>
    public override bool IsContainer
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Sets the parent IFD.
    /// </summary>
    /// <param name="value">
    /// The value to set.
    /// </param>
    public void AttachParent(TagEntry value)
    {
        // The parent can be set only once; a second attach throws even with the same value, while
        // attaching null leaves it open.
        if (this.GetParent() == null)
        {
            this.SetParent(value);
        }
        else
        {
            throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510299631));
        }
    }

    /// <summary>
    /// Gets a string representation of this instance.
    /// </summary>
    /// <returns>
    /// The string value.
    /// </returns> 
    public override string ToString()
    {
        // Arguments are tag id, entry count, offset, length and parent offset, in that order.
        return string.Format(StringTable.GetTagName(-510299656), this.GetTagId(), this.EntryCount, base.Offset, this.GetLength, this.GetParentOffset());
    }

    /// <summary>
    /// Gets the parent IFD.
    /// </summary>
    /// <returns>
    /// The parent IFD.
    /// </returns>
    private TagEntry GetParent()
    {
        return this.parent;
    }

    /// <summary>
    /// Sets the parent IFD.
    /// </summary>
    /// <param name="value">
    /// The Value.
    /// </param>
    private void SetParent(TagEntry value)
    {
        this.parent = value;
    }
}
