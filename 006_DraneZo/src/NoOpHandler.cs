/// <summary>
/// Resource holder whose Write emits nothing; Clone returns a fresh, equally empty instance.
/// </summary>
internal sealed class NoOpHandler : ResourceHolder4
{
    internal override void Write(OutputWriter writer)
    {
    }

    internal override ResourceBase2 Clone()
    {
        ResourceBase2 copy = new NoOpHandler();
        return copy;
    }
}
