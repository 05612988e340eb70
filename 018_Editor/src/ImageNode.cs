/// <summary>
/// Sealed element node without state, created through an empty constructor.
/// </summary>
internal sealed class ImageNode : ElementNodeBase
{
    public ImageNode()
    {
    }
}
