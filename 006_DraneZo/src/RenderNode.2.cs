/*
 * COM-visible abstract evaluation context whose subclasses must implement Accept for a node
 * visitor.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Native)]
internal abstract class RenderNode : EvaluationContext
{
    public abstract override void Accept(NodeVisitor p0);
}
