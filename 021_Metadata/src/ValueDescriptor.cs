using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Tagging;

/// <summary>
///  Represents a TIFF tag value with its count and alignment.
/// </summary>
internal sealed class ValueDescriptor : IGroupItem
{
    #region Fields

    private readonly int count;
    private readonly byte alignment;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueDescriptor"/> class.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <param name="host">The host.</param>
    /// <param name="count">The count.</param>
    /// <param name="alignment">The alignment.</param>
    /// <param name="node">The node.</param>
    /// <param name="entry">The TIFF tag entry.</param>
    public ValueDescriptor(uint address, uint host, int count, byte alignment, TreeNode2 node, TiffTagEntry entry)
        : base(address, host, node, entry)
    {
        this.count = count;
        this.alignment = alignment;
    }

    /// <summary>
    /// Gets the state of the item.
    /// </summary>
    /// <returns>The state of the item.</returns>
    public override ItemState State()
    {
        // Always Long, whatever the count or alignment.
        return ItemState.Long;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the alignment.
    /// </summary>
    /// <returns>The alignment.</returns>
    public override byte Alignment()
    {
        return this.alignment;
    }

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <returns>The count.</returns>
    public int GetCount()
    {
        return this.count;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Writes the value offset of the tag entry.
    /// </summary>
    /// <param name="codec">The codec.</param>
    public override void WriteTo(BinaryStreamCodec codec)
    {
        // External entries get no value offset written here.
        if (!this.GetEntry().IsExternal())
        {
            // The codec must be a ByteOrderConverter, or this cast throws InvalidCastException.
            TiffValueHelper.WriteValueOffset(this.GetEntry(), (ByteOrderConverter)codec, this.CurrentOffset());
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
    public override string ToString()
    {
        // The format string comes from the string table. Its arguments are, in order: name, tag
        // ID, current offset and length.
        return string.Format(StringTable.GetTagName(-510299873), this.GetSpec().GetName(), this.GetEntry().GetTagId(), this.CurrentOffset(), this.Length());
    }
    #endregion
}
