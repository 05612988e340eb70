/*
 * Reads a long from a Directive operand and pushes it onto the evaluation stack. If an IOException
 * occurs, it reports an error instead of pushing.
 */
using System;
using System.IO;

[Serializable]
internal sealed class StreamSerializer : Command2
{
	private bool initialized;

	public StreamSerializer()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetKey()
	{
		return StringTable5.Lookup(-845027809);
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[1]
		{
			typeof(Directive)
		};
	}

	public override bool WriteBinary(EvalStack a)
	{
		Directive directive = a.PeekAsEventValue();
		try
		{
			a.Push(directive.ReadLong());
		}
		catch (IOException)
		{
			DocumentItem.ReportError(a, new ErrorInfo());
		}
		// Returns true even after an error, so callers treat the step as handled.
		return true;
	}
}
