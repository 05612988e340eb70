/*
 * Describes bindings for CharacterTable, with FieldKindRegistry.ehwt as the parent type;
 * RegisterEntries adds two decoded names, both read-write.
 */
using System;

internal sealed partial class SampleFallbackRegistrar : PropertyBindingBase
{
	static SampleFallbackRegistrar()
	{
		cnae = typeof(CharacterTable);
		return;
	}
	
	public override void RegisterEntries()
	{
		base.Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		base.Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
		return;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override Type ComponentType()
	{
		return cnae;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	protected override Type ParentType()
	{
		return FieldKindRegistry.ehwt;
	}
}
