/// <summary>
/// Abstract base with paired Load and Unload methods for subclasses.
/// </summary>
internal abstract class ResourceHandler
{
    public abstract void Load();

    public abstract void Unload();
}
