/*
 * Describes bindings for DrawingElement2, with FieldKindRegistry.ehwt as the parent type.
 * RegisterEntries adds six decoded names, all read-write, and the last two use the same string ids
 * as SampleFallbackRegistrar.
 */
using System;

internal sealed partial class SampleRegistrarCache : PropertyBindingBase
{
	static SampleRegistrarCache()
	{
		cnad = typeof(DrawingElement2);
		return;
	}
	
	public override void RegisterEntries()
	{
		base.Set(StringDecoder2.GetString(1580918710), AccessFlags.ReadWrite);
		base.Set(StringDecoder2.GetString(1580918180), AccessFlags.ReadWrite);
		base.Set(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
		base.Set(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
		base.Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		base.Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
		
		return;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override Type ComponentType()
	{
		return cnad;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}
	
	protected override Operand Create(string name, Operand target, Operand[] arguments)
	{
		// Adds nothing to the base call and returns its operand as it is.
		Operand result = base.Create(name, target, arguments);
		
		return result;
	}
}
