/// <summary>
/// Stores the im context passed to its constructor in one private field.
/// </summary>
internal sealed class ContextHolder
{
    private im context;

    internal ContextHolder(im context)
    {
        this.context = context;
    }
}
