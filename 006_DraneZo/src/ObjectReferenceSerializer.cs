using System;

[Serializable]
internal sealed class ObjectReferenceSerializer : CommandBase6
{
	private bool initialized;

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-845030269);
	}

	/// <summary>
	/// A new instance always starts with initialized false, so every construction fills the operand
	/// types.
	/// </summary>
	public ObjectReferenceSerializer()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	private void InitializeTypes()
	{
		coxn = new Type[1] { typeof(DocumentItem) };
	}

	public override bool Serialize(EvalStack stack)
	{
		// Accepts an ActionTypeBase directly, or text that parses into one.
		if (stack.MatchesTypes(typeof(ActionTypeBase)))
		{
			ActionTypeBase obj = stack.PeekAsStringValue();
			stack.Push(obj.__n2e82c5a364056870e41af94a());
		}
		else if (stack.MatchesTypes(typeof(TextSegment6)))
		{
			TextSegment6 segment = stack.PeekAsArrayRef();
			try
			{
				ActionTypeBase item = ParseHelper.ParseValue(segment.GetString());
				stack.Push(item.__n2e82c5a364056870e41af94a());
			}
			catch (FormatException)
			{
				DocumentItem.ReportError(stack, new FormatError());
			}
		}
		else
		{
			UnsupportedError error = new UnsupportedError();
			DocumentItem.ReportError(stack, error);
		}
		return true;
	}
}
