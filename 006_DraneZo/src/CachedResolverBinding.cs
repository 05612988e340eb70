/*
 * Subclass of wha that binds typeof(jxz), set once in the static constructor and returned by
 * __n58481db65cf3adebb912270b, with eld.bjab as host type; ConfigureDefaults passes six xoi.gccp
 * keys to gvsj, each with laa value 3.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CachedResolverBinding : wha
{
	private static readonly Type boundType;

	static CachedResolverBinding()
	{
		boundType = typeof(jxz);
	}

	public override void ConfigureDefaults()
	{
		gvsj(xoi.gccp(1843647293), (laa)3);
		gvsj(xoi.gccp(1843646927), (laa)3);
		gvsj(xoi.gccp(1843663882), (laa)3);
		gvsj(xoi.gccp(1843646724), (laa)3);
		gvsj(xoi.gccp(1844173709), (laa)3);
		gvsj(xoi.gccp(1843646746), (laa)3);
	}

	[SpecialName]
	public override Type __n58481db65cf3adebb912270b()
	{
		return boundType;
	}

	[SpecialName]
	protected override Type HostType()
	{
		return eld.bjab;
	}

	/// <summary>
	/// Passes name, owner and arguments unchanged to the base Resolve.
	/// </summary>
	protected override lmz Resolve(string name, lmz owner, lmz[] arguments)
	{
		return base.Resolve(name, owner, arguments);
	}
}
