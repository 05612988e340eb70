/// <summary>
/// Visitor that receives a RenderPass to act on.
/// </summary>
internal interface IRenderVisitor
{
    void Visit(RenderPass pass);
}
