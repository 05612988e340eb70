/*
 * Operation whose Execute passes true to one method of the evaluation stack and always returns
 * true.
 */
using System;

[Serializable]
internal sealed class FlagSetterOperation : ActionRegistry3
{
	public override string GetOperationName()
	{
		return StringTable5.Lookup(-845028867);
	}
	public override bool Execute(EvalStack stack)
	{
		stack.__n8d62b26271e07a4ef0cdad19(true);
		return true;
	}
}
