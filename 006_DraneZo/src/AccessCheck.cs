/// <summary>
/// Base for access handlers: HasPermission allows everything while the shared policy state is
/// unrestricted, and otherwise returns the context's IsPermitted flag.
/// </summary>
internal abstract class AccessCheck : IHandlerSink
{
    public virtual void Handle(AccessContext context)
    {
        AccessPolicy.GetInstance().GetState().IsUnrestricted();
    }

    protected bool HasPermission(AccessContext context)
    {
        if (AccessPolicy.GetInstance().GetState().IsUnrestricted())
        {
            return true;
        }

        return context.IsPermitted;
    }
}
