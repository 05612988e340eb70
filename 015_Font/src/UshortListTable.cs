/// <summary>
/// Element holding a format value and a list of ushort values
/// </summary>
internal sealed class UshortListTable : NamedElement
{
    /// <summary>
    /// Format value
    /// </summary>
    private ushort scriptOffset = 0;

    /// <summary>
    /// List of values
    /// </summary>
    private System.Collections.Generic.List<ushort> featureIndices;

    /// <summary>
    /// Initializes a new instance of the <see cref="UshortListTable"/> class
    /// </summary>
    /// <param name="elementOffset">Offset for the element</param>
    /// <param name="elementTag">Tag for the element</param>
    internal UshortListTable(long elementOffset, string elementTag) : base(elementOffset, elementTag)
    {
        featureIndices = new System.Collections.Generic.List<ushort>();
    }

    /// <summary>
    /// Obtain format value
    /// </summary>
    /// <returns> format value </returns>
    public ushort GetFormat()
    {
        return this.scriptOffset;
    }

    /// <summary>
    /// Obtain values
    /// </summary>
    /// <returns> value array</returns>
    public ushort[] GetValues()
    {
        // A copy is returned, so callers cannot change the stored list.
        return this.featureIndices.ToArray();
    }

    /// <summary>
    /// Read the element from the font
    /// </summary>
    /// <param name="input">The font file</param>
    internal override void ReadFrom(BinaryFontReader input)
    {
        // The version field is used as the seek position; the first value read after seeking is
        // discarded.
        input.SeekTo(version);
        input.ReadUInt16();
        scriptOffset = input.ReadUInt16();

        ushort featureIndicesCount = input.ReadUInt16();
        // The count comes from the font, so the capacity is set in advance; a count of zero leaves
        // the list empty.
        featureIndices.Capacity = featureIndicesCount;
        for (int i = 0; i < featureIndicesCount; i++)
        {
            featureIndices.Add(input.ReadUInt16());
        }
    }
}
