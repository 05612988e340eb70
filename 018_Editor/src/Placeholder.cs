using Aspose;

internal sealed class Placeholder
{
    public Placeholder()
    {
    }
}
