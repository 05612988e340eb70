/// <summary>
/// Holds one LayoutContainer2 reference that callers read and replace through the getter and
/// setter.
/// </summary>
internal sealed class ContextHolder : LayoutBox9
{
    private LayoutContainer2 parentLink;

    internal LayoutContainer2 GetParentLink()
    {
        return parentLink;
    }

    internal void SetParentLink(LayoutContainer2 value)
    {
        parentLink = value;
    }
}
