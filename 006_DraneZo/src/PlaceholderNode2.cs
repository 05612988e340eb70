/*
 * Model node that only stores a name and a target element; both of its overrides do nothing.
 */
using System.Diagnostics.CodeAnalysis;
internal sealed class PlaceholderNode2 : ModelBase
{
	public PlaceholderNode2(string name, ReportElement target)
	{
		this.name = name;
		this.target = target;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void Refresh()
	{
	}
}
