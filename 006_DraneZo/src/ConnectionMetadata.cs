/*
 * Binds ConnectionObject for scripts by registering twelve read-write properties, each named
 * through the string table. GetTargetType returns the type stored by the static constructor, and
 * GetHelperType returns ObjectType2.BaseType. The last two registered names are the pair that
 * every BindingBase metadata class here also registers.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ConnectionMetadata : BindingBase
{
	static ConnectionMetadata()
	{
		targetType = typeof(ConnectionObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterProperty(StringTable.Get(408889792), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408111515), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408933029), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408111529), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408111556), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408111568), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408111597), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112646), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112659), PropertyFlags.ReadWrite);
		RegisterProperty(StringTable.Get(408112685), PropertyFlags.ReadWrite);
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
}
