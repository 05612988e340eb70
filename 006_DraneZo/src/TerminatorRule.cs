/// <summary>
/// A graphics object that ends the current row and writes the byte 96.
/// </summary>
internal sealed class TerminatorRule : GraphicsObjectBase
{
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        return;
    }

    /// <summary>
    /// The context must implement ITableModel, or the cast throws InvalidCastException.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        ((ITableModel)context).EndRow();
    }

    /// <inheritdoc/>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() => ToHexString(96);

    /// <summary>
    /// Writes the given instance.
    /// </summary>
    /// <param name="writer">The writer.</param>
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer) => writer.WriteByte(96);
}
