/*
 * Subclass of wha binding typeof(ylx) with host eld.bjab; ConfigureDefaults passes two xoi.gccp
 * keys to gvsj, each with laa value 3.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class MinimalBinding : wha
{
	private static readonly Type boundType;

	static MinimalBinding()
	{
		boundType = typeof(ylx);
	}

	public override void ConfigureDefaults()
	{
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
}
