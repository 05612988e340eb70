/*
 * Stores a name and a report element, marks itself active, and overrides two members with empty
 * bodies.
 */
using System.Security.Permissions;

internal sealed class NamedSetting : ModelBase
{
	public NamedSetting(string name, ReportElement element)
	{
		eqwd = name;
		target = element;
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
