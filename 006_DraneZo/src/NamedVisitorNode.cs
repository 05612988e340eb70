/// <summary>
/// Node carrying a single name, which it reports to a visitor between BeginNode and EndNode calls.
/// </summary>
internal sealed class NamedVisitorNode : NodeBase
{
    private string _name;

    #region Constructors
    internal NamedVisitorNode(NodeOwner2 owner, string name)
        :base(owner)
    {
        _name = name;
    }
    #endregion

    #region Public methods

    public override void Accept(NodeVisitor3 visitor)
    {
        visitor.BeginNode(this);
        visitor.VisitName(_name);
        visitor.EndNode();
    }
    #endregion
}
