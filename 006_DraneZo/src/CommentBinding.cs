/// <summary>
/// Binds Comment under its own element name and namespace key, registering no members of its own in
/// RegisterMembers.
/// </summary>
internal sealed class CommentBinding : BindingBase<Comment>
{
    public CommentBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666252067);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666249415);
    }

    protected override void RegisterMembers(BindingRegistry<Comment>.Registrar registrar)
    {
    }
}
