/// <summary>
/// Represents a NURBS item record.
/// </summary>
internal sealed class NurbsItem : GeometryElementSegment
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NurbsItem"/> class.
    /// </summary>
    /// <param name="data">Used for the record data.</param>
    /// <param name="dataLength">Used for the length of the record data.</param>
    public NurbsItem(byte[] data, int dataLength)
        : base(data, dataLength, StringTable.GetString2(-231453924), 1073741985)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NurbsItem"/> class.
    /// </summary>
    public NurbsItem()
        : base(9, StringTable.GetString2(-231453924), 1073741985)
    {
    }

    /// <inheritdoc />
    public override bool IsComposite()
    {
        return true;
    }

    /// <inheritdoc />
    public override bool IsRepeatable()
    {
        return false;
    }
}
