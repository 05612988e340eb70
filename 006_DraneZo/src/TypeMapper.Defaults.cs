using System;
using System.Runtime.CompilerServices;

internal sealed partial class TypeMapper : BaseCodeEmitter
{
	static TypeMapper()
	{
		// Runs once before first use, so TargetType always returns this cached type.
		targetType = typeof(PayloadType);
	}

	public override void EmitDefaults()
	{
		// Both members are registered with identical default emit flags.
		EmitMember(NameTable.GetName(-1231768660), EmitFlags.Default);
		EmitMember(NameTable.GetName(-1231201084), EmitFlags.Default);
	}

	[SpecialName]
	public override Type TargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type ResolveRegistryType()
	{
		return TypeRegistry.RegistryType;
	}
}
