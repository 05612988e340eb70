/// <summary>
/// LabeledIntToken built with 1, the label PageSheet and a fixed code.
/// </summary>
internal sealed class SizedRecord2 : LabeledIntToken
{
	public SizedRecord2() : base(1, "PageSheet", 1073742053)
	{
	}
}
