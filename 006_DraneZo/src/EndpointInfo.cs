/// <summary>
/// A mutable record of an owning FormatKind, a name, a path and a LinkMode. Both constructors start
/// with the mode at LinkMode.None, because the three-argument constructor chains to the default one
/// before assigning the other values through their setters. No value is checked, so null names or
/// paths are stored as given.
/// </summary>
internal sealed class EndpointInfo
{
    private FormatKind owner;
    private string name;
    private string path;
    private LinkMode mode;

    public EndpointInfo()
    {
        SetMode(LinkMode.None);
    }

    public EndpointInfo(FormatKind owner, string name, string path) : this()
    {
        SetOwner(owner);
        SetName(name);
        SetPath(path);
    }

    public FormatKind GetOwner()
    {
        return owner;
    }

    public void SetOwner(FormatKind value)
    {
        owner = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public LinkMode GetMode()
    {
        return mode;
    }

    public void SetMode(LinkMode value)
    {
        mode = value;
    }
}
