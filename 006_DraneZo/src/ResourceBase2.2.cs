/// <summary>
/// Abstract base extending pfw that requires each subclass to supply a name.
/// </summary>
internal abstract class ResourceBase2 : pfw
{
    internal abstract string GetName();
}
