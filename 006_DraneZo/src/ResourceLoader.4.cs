/// <summary>
/// Abstract base with paired Load and Unload steps.
/// </summary>
internal abstract class ResourceLoader
{
    public abstract void Load();
    public abstract void Unload();
}
