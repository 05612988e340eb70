/// <summary>
/// Hit-test adapter: each method returns false unless the context is the expected node type;
/// otherwise it fills the ref output from that type's factory.
/// </summary>
internal sealed class ConverterSelector: IHitTester
{
public bool TryHitText(AttributeContext a, ref IMarkerHost b)
{
ExpressionNode c = a as ExpressionNode;
if (c == null)
{
return false;
}
b = ExpressionNode.ExpressionFactory.byeh(c);
return true;
}
public bool TryHitGraphic(AttributeContext a, ref IOwnedNode2 b)
{
ValueNode3 c = a as ValueNode3;
if (c == null)
{
return false;
}
b = ValueNode3.ValueFactory.dmen(c);
return true;
}
}
