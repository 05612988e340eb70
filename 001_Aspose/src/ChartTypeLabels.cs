/// <summary>
/// Maps a numeric chart type code to a label taken from StringTable, and FormatLabel joins that
/// label with the code itself. Codes 0 to 5, 7 and 8 each have their own entry. Code 6 and every
/// other value fall back to the default entry.
/// </summary>
internal abstract class ChartTypeLabels
{
	public static string NameForCode(int code)
	{
		switch (code)
		{
		case 0:
			return StringTable.xjd(-301647397);
		case 1:
			return StringTable.xjd(-301647410);
		case 2:
			return StringTable.xjd(-301647567);
		case 3:
			return StringTable.xjd(-301647580);
		case 4:
			return StringTable.xjd(-301647601);
		case 5:
			return StringTable.xjd(-301647497);
		case 7:
			return StringTable.xjd(-301647521);
		case 8:
			return StringTable.xjd(-301647550);
		default:
			return StringTable.xjd(-301438206);
		}
	}

	public static string FormatLabel(int code)
	{
		return NameForCode(code) + StringTable.xjd(-301355190) + code + StringTable.xjd(-301355198);
	}
}
