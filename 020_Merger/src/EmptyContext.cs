internal sealed class EmptyContext
{
    public EmptyContext()
    {
    }
}
