/// <summary>
/// Abstract resource whose subclasses supply a name, a path, a label and a read-only flag.
/// </summary>
internal abstract class NamedResource
{
    public abstract string GetName();
    public abstract string GetPath();
    public abstract string GetLabel();
    public abstract bool IsReadOnly();
}
