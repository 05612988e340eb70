/// <summary>
/// A property value that resolves no reference and sends visitors to the Visit overload for its own
/// type.
/// </summary>
[Visitable]
sealed class AcceptingNode : PropertyValue2
{
    internal override Expression4 ResolveReference(ref NodeSequence.NodeEnumerator enumerator)
    {
        return null;
    }

    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.Visit(this);
    }
}
