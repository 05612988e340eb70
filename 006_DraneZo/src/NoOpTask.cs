/*
 * A task that stores a name and target, starts inactive, and whose two overrides do nothing.
 */
using System;

internal sealed class NoOpTask : ModelBase
{
	public NoOpTask(String taskName, ReportElement element)
	{
		name = taskName;
		target = element;
		isActive = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void Execute()
	{
	}
}
