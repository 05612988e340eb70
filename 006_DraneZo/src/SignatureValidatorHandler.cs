/*
 * Stack operator that reads a NamedKey from the evaluation stack, looks up its item in the stack's
 * session state and pushes that item.
 */
using System;

[Serializable]
internal sealed class SignatureValidatorHandler : FontEmbedder
{
	private bool initialized;

	public SignatureValidatorHandler()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public override string GetDisplayName()
	{
		return StringTable5.Lookup(-845029306);
	}

	private void InitializeTypes()
	{
		coxn = new Type[1] { typeof(NamedKey) };
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		NamedKey key = stack.__nd75c04a6d52efde3e7a5cf8c();
		DocumentItem item = stack.GetSessionState().__n9a0d9fd3ac304872dc04794c(key);
		// A missing item, or one without children, is reported as an ErrorResult before the push.
		if (item == null || !item.HasChildren())
		{
			DocumentItem.ReportError(stack, new ErrorResult());
		}
		stack.Push(item);
		return true;
	}
}
