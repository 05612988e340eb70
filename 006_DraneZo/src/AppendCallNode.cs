/*
 * Builds an export task from the callee and arguments, merges it, returns itself.
 */
using System.Collections.Generic;

internal sealed class AppendCallNode : CallNodeBase
{
	internal override CallNodeBase CreateChild(List<string> form = null)
	{
		MergeInto((ResourceScope4)new ExportTask(Callee, Arguments, null, null));
		return this;
	}
}
