/*
 * Binds ForwardingObject with six read-write properties named through the string table. It returns
 * the type stored by the static constructor as its target and ObjectType2.BaseType as its helper.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ForwardingMetadata : BindingBase
{
	static ForwardingMetadata()
	{
		targetType = typeof(ForwardingObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408111493), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408111991), PropertyFlags.ReadWrite);
		// LinkedPropertyMetadata and GradientMetadata also register this name.
		RegisterProperty(StringTable.Get(408241880), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112044), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408660007), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112026), PropertyFlags.ReadWrite);
	}

	[SpecialName]
	public sealed override Type GetTargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected sealed override Type GetHelperType()
	{
		return ObjectType2.BaseType;
	}

	/// <summary>
	/// Every call goes straight to the base InvokeFunction with unchanged arguments, so this class
	/// handles no function names itself.
	/// </summary>
	protected sealed override Value InvokeFunction(string name, Value target, Value[] arguments)
	{
		return base.InvokeFunction(name, target, arguments);
	}
}
