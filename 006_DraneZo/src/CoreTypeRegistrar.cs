/*
 * Overrides of jvi supply a target type fixed once by the static constructor, six default
 * registrations and a proxy type.
 */
using System;

internal sealed partial class CoreTypeRegistrar : jvi 
{
	static CoreTypeRegistrar()
	{
		coreType = typeof(coz);
	}

	public override void RegisterDefaults()
	{
		// Each key comes from es.aacu and is registered with qfv.Default.
		gagj(es.aacu(1596542298), qfv.Default);
		gagj(es.aacu(1596542247), qfv.Default);
		gagj(es.aacu(1596056440), qfv.Default);
		gagj(es.aacu(1596542281), qfv.Default);
		gagj(es.aacu(1596423941), qfv.Default);
		gagj(es.aacu(1596542330), qfv.Default);
	}

	public override Type TargetType()
	{
		return coreType;
	}

	protected override Type ProxyType()
	{
		return rsf.fbpz;
	}
}
