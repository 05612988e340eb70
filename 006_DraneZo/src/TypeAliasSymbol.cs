/// <summary>
/// A two-operand node that aliases a target value.
/// </summary>
internal sealed class TypeAliasSymbol : TwoOperandNode
{
    private AnchorValue _target;

    /// <summary>
    /// An empty target raises a ConversionException built from both operands. A constructed node
    /// therefore never holds an empty target.
    /// </summary>
    public TypeAliasSymbol(AnchorValue target, LayerGrid left, LayerGrid right)
        : base(left, right)
    {
        if (target.IsEmpty())
        {
            throw new ConversionException(left, right, StringDecoder2.GetString(1579474689));
        }

        SetTarget(target);
    }

    internal override EventKind Build()
    {
        return EventKind.Alias;
    }

    internal AnchorValue GetTarget()
    {
        return _target;
    }

    private void SetTarget(AnchorValue target)
    {
        _target = target;
    }

    public override string ToString()
    {
        // The target is inserted into a format string read from StringDecoder2.
        string format = StringDecoder2.GetString(1579474751);
        return string.Format(format, GetTarget());
    }

    public override void Accept(IAcceptor visitor)
    {
        visitor.Visit(this);
    }
}
