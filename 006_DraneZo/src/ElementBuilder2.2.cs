/// <summary>
/// Factory whose CreateItem forwards the context and content to the inherited eckm helper.
/// </summary>
internal sealed class ElementBuilder2 : FactoryBase3<DrawMode>
{
    protected override DrawMode CreateItem(IRenderContext3 context, string content)
    {
        return eckm(context, content);
    }
}
