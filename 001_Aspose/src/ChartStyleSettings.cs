/// <summary>
/// Holds four text fields that all start from the same string-table entry, plus X and Y scale
/// values, and passes zero to its base.
/// </summary>
internal sealed class ChartStyleSettings : RegisteredState
{
	internal ChartStyleSettings() : base(0)
	{
	}

	internal string titleText = StringTable.xjd(-301244120);

	internal string subtitleText = StringTable.xjd(-301244120);

	internal double ScaleX;

	internal string xAxisText = StringTable.xjd(-301244120);

	internal double ScaleY;

	internal string yAxisText = StringTable.xjd(-301244120);
}
