/// <summary>
/// Registers a RegistryEntry under the name given to the constructor, with the registry, that name,
/// the parent's scope and ResolveEntry as resolver; ResolveEntry ignores key, entry and arguments,
/// returning GetDefaultEntry().
/// </summary>
internal sealed class ComponentRegistrar : RegistrarBase
{
    private readonly string registeredName;

    public ComponentRegistrar(string a)
    {
        registeredName = a;
    }

    public override void Register()
    {
        Registry registry = GetRegistry();
        registry[GetName()] = new RegistryEntry(GetRegistry(), GetName(), GetRegistry().GetParent().GetScope(), ResolveEntry, this);
    }

    protected ComponentEntry ResolveEntry(string key, ComponentEntry entry, ComponentEntry[] arguments)
    {
        return GetDefaultEntry();
    }

    public override string GetName()
    {
        return registeredName;
    }
}
