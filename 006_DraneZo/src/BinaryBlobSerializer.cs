using System;
using System.IO;

[Serializable]
internal sealed class BinaryBlobSerializer : Command2
{
	private bool initialized;

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844231885);
	}

	public BinaryBlobSerializer()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	private void InitializeTypes()
	{
		coxn = new Type[2] { typeof(Directive), typeof(TextSegment6) };
	}

	/// <summary>
	/// Writes only the low byte of each character of the segment through the directive.
	/// </summary>
	public override bool Serialize(EvalStack stack)
	{
		TextSegment6 item = stack.PeekAsArrayRef();
		Directive directive = stack.PeekAsEventValue();
		try
		{
			for (int num = 0; num < item.GetCount(); num++)
			{
				directive.__ne615c8d6406eccdde53b4a9c(item.GetCharAt(num) & 0xFF, stack.__n10429a5588449eeca357ca7d());
			}
		}
		catch (IOException)
		{
			DocumentItem.ReportError(stack, new ErrorInfo());
		}
		return true;
	}
}
