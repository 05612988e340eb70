/*
 * Copies the current scope's current path into that scope's clip path and always reports success.
 */
using System;

[Serializable]
internal sealed class AppendResultStep : ElementSet
{
	public override string GetLabel()
	{
		return "FONT";
	}

	public override bool Process(ExecutionContext context)
	{
		context.GetCurrentScope().SetClipPath(context.GetCurrentScope().GetCurrentPath());
		return true;
	}
}
