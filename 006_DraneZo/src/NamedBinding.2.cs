/// <summary>
/// Binding that keeps the constructor's name and context; CopyNameToTarget assigns that stored name
/// to targetName.
/// </summary>
internal sealed class NamedBinding : BindingBase
{
    public NamedBinding(string name, HandlerContext context)
    {
        this.name = name;
        this.context = context;
    }

    public override void Attach(HandlerContext context)
    {
    }

    public override void CopyNameToTarget()
    {
        targetName = name;
    }
}
