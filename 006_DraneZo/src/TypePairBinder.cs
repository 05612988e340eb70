/// <summary>
/// Binds two ActionBase3 operands and reports whether they differ, choosing the comparison by their
/// runtime types.
/// </summary>
[System.Serializable]
internal sealed class TypePairBinder : umq
{
	private bool initialized;
	public TypePairBinder()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetBindingName()
	{
		return StringTable.amnu(-293287401);
	}

	private void InitializeOperandTypes()
	{
		arjt = new System.Type[2]
		{
			typeof(ActionBase3),
			typeof(ActionBase3)
		};
	}

	public override bool CompareOperands(EvaluationContext context)
	{
		ActionBase3 right = context.__n6727891bbc526b114ca4881a();
		// The first value fetched is the right operand and the second is the left, so the fetch
		// order matters.
		ActionBase3 left = context.__n6727891bbc526b114ca4881a();
		if (right is OperandType && left is OperandType)
		{
			// Integer or fzz left operands compare __n98ccfec7ed5aa8fdd316e527 against a tsm right
			// operand and __nff4a18a7ec29eb0e2809ab02 against an fzz one; other pairs use
			// CompareTo, and non-OperandType values use Equals.
			if ((left is IntegerType || left is fzz) && right is tsm)
			{
				context.__n8500429b59ad20d47c3cb442(((OperandType)left).__n98ccfec7ed5aa8fdd316e527() != ((OperandType)right).__n98ccfec7ed5aa8fdd316e527());
			}
			else if ((left is IntegerType || left is fzz) && right is fzz)
			{
				context.__n8500429b59ad20d47c3cb442(((OperandType)left).__nff4a18a7ec29eb0e2809ab02() != ((OperandType)right).__nff4a18a7ec29eb0e2809ab02());
			}
			else
			{
				context.__n8500429b59ad20d47c3cb442(((OperandType)left).CompareTo(right) != 0);
			}
		}
		else
		{
			context.__n8500429b59ad20d47c3cb442(!left.Equals(right));
		}
		// Returns true in every branch; the comparison result is handed to the context.
		return true;
	}
}
