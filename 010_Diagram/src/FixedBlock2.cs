/// <summary>
/// <para>FiltReChildShapeS</para>
/// </summary>
internal sealed class FixedBlock2 : LabeledRecord
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FixedBlock2" /> class.
    /// </summary>
    /// <param name="handlerData">The binary data.</param>
    /// <param name="offset">Offset within binary data.</param>
    public FixedBlock2(byte[] handlerData, int offset)
        : base(handlerData, offset, "(FilterRelationshipes childShapes)", 16581)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FixedBlock2" /> class.
    /// </summary>
    public FixedBlock2() : base("(FilterRelationshipes childShapes)", 16581)
    {
    }
}
