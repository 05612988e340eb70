/// <summary>
/// Multiplies two values on the evaluation stack and pushes the product, using whole-number math
/// when both are IntegerValue and doubles otherwise.
/// </summary>
[System.Serializable]
internal sealed class MultiplyFunction : ComponentHost
{
	private bool isConst;

	public MultiplyFunction()
	{
		if (!isConst)
		{
			DefArg();
			isConst = true;
		}
	}

	public override string __n172f7ab4e214864383e712b5()
	{
		return StringTable5.Lookup(-844672532);
	}

	private void DefArg()
	{
		coxn = new System.Type[]
		{
			typeof(ActionTypeBase),
			typeof(ActionTypeBase),
		};
	}

	public override bool ThrowUnsupported(EvalStack engine)
	{
		// Two IntegerValue operands stay whole; any other pair is read through PeekAsStringValue,
		// converted with AsDouble and multiplied as doubles.
		if (engine.MatchesTypes(typeof(IntegerValue), typeof(IntegerValue)))
		{
			IntegerValue n_1 = engine.PeekAsIntValue();
			int v = engine.PeekAsIntValue().GetInt() * n_1.GetInt();
			engine.Push(v);
		}
		else
		{
			ActionTypeBase n_1 = engine.PeekAsStringValue();
			double v = engine.PeekAsStringValue().AsDouble() * n_1.AsDouble();
			engine.Push(v);
		}
		return true;
	}
}
