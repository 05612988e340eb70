/*
 * Fills the ModelBase fields with the given name and element, a fixed key, and both the active and
 * enabled flags set.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal sealed class PassiveRenderer : ModelBase
{
	public PassiveRenderer(string identifier, ReportElement element)
	{
		name = identifier;
		target = element;
		key = StringDecoder2.GetString(1580609106);
		isActive = true;
		isEnabled = true;
	}

	public override void Execute()
	{
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
