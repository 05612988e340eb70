/// <summary>
/// Attribute value tied to code 73: its name is that code's hex string, emitting writes the same
/// code, and visiting a node does nothing.
/// </summary>
internal sealed class DefaultOperator : AttributeValue2
{
    /// <inheritdoc />
    public override string Name
    {
        get { return AttributeValue2.ToHexString(73); }
    }

    /// <inheritdoc />
    public override void Emit(Emitter4 emitter)
    {
        emitter.WriteCode(73);
    }

    /// <inheritdoc />
    internal protected override void VisitNode(Attribute3 node)
    {
    }
}
