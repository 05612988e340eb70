/// <summary>
/// LabeledIntToken built with 0, the label Page and a fixed code.
/// </summary>
internal sealed class FlagRecord2 : LabeledIntToken
{
	public FlagRecord2() : base(0, "Page", 1073742000)
	{
	}
}
