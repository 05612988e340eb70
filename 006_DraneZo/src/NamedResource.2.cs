/// <summary>
/// Base for resources with a name fixed at construction; subclasses supply Assign and the
/// font-handle method.
/// </summary>
internal abstract class NamedResource
{
    private readonly string name;

    protected NamedResource(string name)
    {
        this.name = name;
    }

    protected string GetName()
    {
        return name;
    }

    public abstract FontHandle2 __n37506ff760fdce71a142d6cb();
    public abstract void Assign(string value);
}
