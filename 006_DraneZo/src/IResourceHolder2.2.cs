/// <summary>
/// Holds a ym resource keyed by an EnumParsers.LayoutMode value.
/// </summary>
interface IResourceHolder2
{
    EnumParsers.LayoutMode GetResourceKey();
    ym GetResource();
    void SetResource(ym p0);
}
