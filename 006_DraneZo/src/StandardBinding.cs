/*
 * Subclass of wha binding typeof(abex), set once in the static constructor, with host eld.bjab.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class StandardBinding : wha
{
	private static readonly Type boundType;

	static StandardBinding()
	{
		boundType = typeof(abex);
	}

	/// <summary>
	/// Passes three keys to gvsj with laa value 3; the last two are the same keys MinimalBinding
	/// uses.
	/// </summary>
	public override void ConfigureDefaults()
	{
		gvsj(xoi.gccp(1843634531), (laa)3);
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
