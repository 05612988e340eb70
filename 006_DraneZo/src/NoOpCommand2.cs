/// <summary>
/// A LayoutContainer2 whose ApplyLayout does nothing.
/// </summary>
internal sealed class NoOpCommand2 : LayoutContainer2
{
    internal override void ApplyLayout()
    {
    }
}
