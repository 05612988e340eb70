internal sealed partial class ItemCloner : MarkerRenderer<SvgEllipseElement>
{
	/// <summary>
	/// Builds a new renderer from the current target element and context.
	/// </summary>
	public override FilterNode Clone()
	{
		SvgEllipseElement element=GetTarget();
		ItemCloner clone=new ItemCloner(element,GetContext());
		return clone;
	}
}
