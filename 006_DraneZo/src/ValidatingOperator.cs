/// <summary>
/// Tree walker for opcode 65. It reports through ajwv and skips base processing when DepthOfKind is
/// negative for both 78 and 77. Otherwise it defers to the base, and after the base identity read
/// it records integers from context slots 209 and 206.
/// </summary>
internal sealed class ValidatingOperator : TreeWalker5
{
	private int firstValue;
	private int secondValue;

	public override void __n719701aefac49ebdb4abe2dc(string name, IViewportInfo viewport, IStringTable strings, ParseContext context)
	{
		if (DepthOfKind(78) < 0 && DepthOfKind(77) < 0)
		{
			ajwv(ajwk, ajwp().ajxd(), StringDecoder2.GetString(1580666737), ajxd(), StringDecoder2.GetString(1579541251));
			return;
		}
		base.__n719701aefac49ebdb4abe2dc(name, viewport, strings, context);
	}

	public override void ReadIdentity(ParseContext context)
	{
		// The base identity is read before the two slot values are taken.
		base.ReadIdentity(context);
		this.firstValue = context.alau(209).__n89fb19598f301a1da5586b5c();
		this.secondValue = context.alau(206).__n89fb19598f301a1da5586b5c();
	}

	public int GetFirstValue()
	{
		return this.firstValue;
	}

	public int GetSecondValue()
	{
		return this.secondValue;
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return StringDecoder2.GetString(1580656605);
	}

	public override int Opcode()
	{
		return 65;
	}
}
