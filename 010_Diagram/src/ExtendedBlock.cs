/// <summary>
/// <para>Diagram</para>
/// </summary>
internal sealed class ExtendedBlock : FormattedRecord
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExtendedBlock" /> class.
    /// </summary>
    /// <param name="binaryData">The binary data.</param>
    /// <param name="dataOffset">Offset within binary data.</param>
    /// <param name="resolver">Shape text resolver.</param>
    public ExtendedBlock(byte[] binaryData, int dataOffset, ShapeTextResolver resolver)
        : base(binaryData, dataOffset, resolver)
    {
    }

    /// <summary>
    /// Gets the format template.
    /// </summary>
    protected override string GetFormatTemplate()
    {
        // Only the format template sets this record apart from its base; the template text comes
        // from the string table by key.
        return StringTable.GetString2(-231420011);
    }
}
