/*
 * Serializable operation whose Execute applies a fixed 595 by 842 viewport size to the evaluation
 * stack and reports success; the serialization constructor restores no state.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PageLayout5 : OperationSet
{
	internal readonly Size pageSize = new Size(595, 842);

	public PageLayout5()
	{
	}

	public PageLayout5(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetOperationName()
	{
		return StringTable5.Lookup(-844865978);
	}

	public override bool Execute(EvalStack stack)
	{
		ApplyViewportSize(stack, pageSize);
		return true;
	}
}
