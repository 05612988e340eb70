/// <summary>
/// Abstract layout element that adds two public, settable fields: an owner and a style context.
/// </summary>
internal abstract class ElementBase2 : LayoutElement
{
	public OwnerElement Owner;
	public RenderContext3 Style;
}
