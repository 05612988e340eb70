/// <summary>
/// Abstract okp node carrying a public ena source and a render context.
/// </summary>
abstract class RenderNodeBase : okp
{
    public ena Source;
    public RenderContext Context;
}
