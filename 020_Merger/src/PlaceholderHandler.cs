#pragma warning disable
internal sealed class PlaceholderHandler
{
    public PlaceholderHandler()
    {
    }
}
