/// <summary>
/// Abstract base whose Format writes into a ContentWriter8.
/// </summary>
internal abstract class IFormatter3
{
    public abstract void Format(ContentWriter8 writer);
}
