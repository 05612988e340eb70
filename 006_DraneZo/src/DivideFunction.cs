/// <summary>
/// Integer division over two IntegerValue arguments: the first value read is the divisor and the
/// second the dividend, and the quotient is pushed back onto the stack.
/// </summary>
[System.Serializable]
internal sealed class DivideFunction : ComponentHost
{
	private bool isConst;

	public DivideFunction()
	{
		if (!isConst)
		{
			DefArg();
			isConst = true;
		}
	}
	
	public override string __n172f7ab4e214864383e712b5()
	{
		return StringTable5.Lookup(-845026218);
	}
	
	private void DefArg()
	{
		// Both declared argument types are IntegerValue.
		coxn = new System.Type[]
		{
			typeof(IntegerValue),
			typeof(IntegerValue),
		};
	}

	public override bool ThrowUnsupported(EvalStack engine)
	{
		IntegerValue n_1 = engine.PeekAsIntValue();
		IntegerValue n_2 = engine.PeekAsIntValue();
		// A zero divisor reports a FormatError and pushes nothing, yet the method still returns
		// true.
		if (n_1.GetInt() == 0)
		{
			DocumentItem.ReportError(engine, new FormatError());
		}
		else
		{
			// C# integer division truncates toward zero: 7 / 2 gives 3 and -7 / 2 gives -3.
			int v = (n_2.GetInt() / n_1.GetInt());
			engine.Push(v);
		}
		return true;
	}
}
