/// <summary>
/// Record that can be read from a buffer or built from the given values; either way its format
/// comes from the template below.
/// </summary>
internal sealed class NamedChunk : FormattedValueBase
{

    /// <summary>
    /// Initializes a new instance of the <see cref="NamedChunk" /> class.
    /// </summary>
    /// <param name="buffer">The buffer.</param>
    /// <param name="position">The position.</param>
    /// <param name="reader">The reader.</param>
    public NamedChunk(byte[] buffer, int position, ShapeTextResolver reader)
        : base(buffer, position, reader)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NamedChunk" /> class.
    /// </summary>
    public NamedChunk(int width, int height, int pixelSize, ShapeTextResolver alignment, global::System.Collections.Specialized.StringCollection encoding)
        : base(width, height, pixelSize, alignment, encoding)
    {
    }

    /// <summary>
    /// Returns the format template of this record.
    /// </summary>
    /// <returns>The format template of this record.</returns>
    protected override string FormatTemplate()
    {
        // Template taken from the string table.
        return StringTable.GetString2(-231413563);
    }
}
