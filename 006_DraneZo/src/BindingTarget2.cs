/*
 * Stores a context and a resource for a report element, each with its own getter and setter, and
 * passes itself to LoadBindings when its end is emitted; the layout node given to the override is
 * stored as Painter.
 */
using System;

sealed class BindingTarget2 : ReportElement
{
	#region Fields
	public ChildHost Context3;
	public RoutingStep Resource;
	#endregion

	#region Public Methods
	public ChildHost GetContext()
	{
		return this.Context3;
	}

	public override String ElementName()
	{
		return StringDecoder2.GetString(1580665988);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
	{
		this.Painter = node;
	}

	public RoutingStep GetResource()
	{
		return this.Resource;
	}

	public void SetContext(ChildHost context)
	{
		this.Context3 = context;
	}

	public void SetResource(RoutingStep resource)
	{
		this.Resource = resource;
	}
	#endregion
}
