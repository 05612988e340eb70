/*
 * A BindableBase subclass that binds to ProxyTarget, names TypeCatalog.dhrv as its helper type,
 * and passes four StringTable entries to fjhn.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TypeRegistration : BindableBase
{
	/// <summary>
	/// Set once by the static constructor, so every instance reports the same target type.
	/// </summary>
	private static readonly Type targetType;

	static TypeRegistration()
	{
		targetType = typeof(ProxyTarget);
	}

	public override void InitializeFlags()
	{
		// All four entries use ResolveMode.All.
		fjhn(StringTable.fisz(-1790006668), ResolveMode.All);
		fjhn(StringTable.fisz(-1790553804), ResolveMode.All);
		fjhn(StringTable.fisz(-1790481858), ResolveMode.All);
		fjhn(StringTable.fisz(-1790011088), ResolveMode.All);
	}

	[SpecialName]
	public override Type GetTargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type GetHelperType()
	{
		return TypeCatalog.dhrv;
	}
}
