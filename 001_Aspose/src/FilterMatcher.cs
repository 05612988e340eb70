/// <summary>
/// Matches an entry only when its value is a formula and the flag at that formula's avdi() index is
/// set. A single scratch record is reused on every call.
/// </summary>
internal sealed class FilterMatcher : IMatcher
{
	private FlagSet2 flags;
	private CellRecord4 record = new CellRecord4();

	internal FilterMatcher(FlagSet2 arg0)
	{
		flags = arg0;
	}

	public bool Matches(TreeNode arg0, int arg1)
	{
		CellRecord4 localjym = arg0.ExchangeValue(arg1, record);
		if (localjym.bwad == ValueKind5.Formula)
		{
			return this.flags[(int)((FormulaCell)localjym.bwae).avdi()];
		}
		return false;
	}
}
