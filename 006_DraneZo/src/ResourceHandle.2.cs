/// <summary>
/// Holds a ResourceRef2 and a name string, both set once by the constructor and exposed through
/// getters.
/// </summary>
internal sealed class ResourceHandle
{
    private readonly ResourceRef2 resource;
    private readonly string name;

    internal ResourceHandle(ResourceRef2 a, string b)
    {
        resource = a;
        name = b;
    }

    public ResourceRef2 GetResource()
    {
        return resource;
    }

    public string GetName()
    {
        return name;
    }
}
