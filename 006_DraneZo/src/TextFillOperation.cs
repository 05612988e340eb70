/*
 * Stack operation with a Directive and a TextSegment6 as operands. It reads a string from the
 * directive and copies its characters into the start of the segment. It then pushes the filled
 * slice followed by true.
 */
using System;
using System.IO;

[Serializable]
internal sealed class TextFillOperation : Command2
{
	private bool initialized = false;

	public TextFillOperation()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetTextOperationName()
	{
		return StringTable5.Lookup(-845022279);
	}

	private void InitializeOperandTypes()
	{
		coxn = new Type[]
		{
			typeof(Directive),
			typeof(TextSegment6)
		};
	}

	public override bool ExecuteFill(EvalStack stack)
	{
		string value;
		int i;
		TextSegment6 segment = stack.PeekAsArrayRef();
		Directive directive = stack.PeekAsEventValue();
		try
		{
			value = directive.ReadString();
			// A null string pushes an empty slice and false, so callers always find two values in
			// that case.
			if (value == null)
			{
				stack.Push(segment.Slice(0, 0));
				stack.Push(false);
				return true;
			}
			// A string longer than the segment reports an error, copies nothing and pushes
			// nothing.
			if ((long)segment.GetCount() < (long)value.Length)
			{
				DocumentItem.ReportError(stack, new DisplayNameProvider());
				return true;
			}
			for (i = 0; i < value.Length; i++)
			{
				segment.SetCharAt(i, value[i]);
			}
			stack.Push(segment.Slice(0, value.Length));
			stack.Push(true);
		}
		catch (IOException)
		{
			// An IOException is reported as an error instead of being thrown. Every path returns
			// true.
			DocumentItem.ReportError(stack, new ErrorInfo());
		}
		return true;
	}
}
