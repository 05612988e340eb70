/*
 * Describes BindingTarget to the scripting layer with only two read-write properties, the same
 * names that ElementInvoker registers last, and the same factory type as ElementInvoker.
 */
using System.Runtime.CompilerServices;

using DraneZo;



using System;

internal sealed partial class ElementBinding : ElementDescriptorBase
{
	static ElementBinding()
	{
		bindingType = typeof(BindingTarget);
	}

	public override void RegisterProperties()
	{
		this.elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
	}

	[SpecialName]
	public override Type GetElementType()
	{
		return bindingType;
	}

	[SpecialName]
	protected override Type GetFactoryType()
	{
		return ElementSupport.dlbi;
	}
}
