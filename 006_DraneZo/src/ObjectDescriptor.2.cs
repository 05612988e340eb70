/// <summary>
/// Abstract name, description, path and validity check for a described object.
/// </summary>
internal abstract class ObjectDescriptor
{
    public abstract string GetName();
    public abstract string GetDescription();
    public abstract string GetPath();
    public abstract bool IsValid();
}
