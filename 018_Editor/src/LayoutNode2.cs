/// <summary>
/// Sealed element node that declares nothing beyond an empty constructor.
/// </summary>
internal sealed class LayoutNode2 : ElementNodeBase
{
    public LayoutNode2()
    {
    }
}
