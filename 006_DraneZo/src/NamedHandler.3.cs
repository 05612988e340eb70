/// <summary>
/// Subclass of BindingBase that stores the name and context from its constructor in inherited
/// members and overrides two methods with empty bodies.
/// </summary>
internal sealed class NamedHandler : BindingBase
{
    public NamedHandler(string name, RequestContext2 context)
    {
        argy = name;
        argw = context;
    }

    public override void __n6d63aa470e888d798802e335(RequestContext2 context)
    {
    }

    public override void __nc6a6bc4683274490172cc5d4()
    {
    }
}
