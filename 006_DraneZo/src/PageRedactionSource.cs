/// <summary>
/// Binary operator on two OpenTypeFont values that reserves one FontFormat binding slot and binds
/// them through a TableMerger over both.
/// </summary>
internal sealed class PageRedactionSource : BinaryOperatorBase2<OpenTypeFont>
{
	public PageRedactionSource(OpenTypeFont first, OpenTypeFont second)
		: base(first, second)
	{
		bindingList = new FontFormat[1];
	}

	protected override IBuilderFactory2<OpenTypeFont> CreateBinder()
	{
		return new TableMerger(left, right);
	}
}
