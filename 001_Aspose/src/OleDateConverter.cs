/// <summary>
/// Converts between spreadsheet serial day numbers (in the 1900 or 1904 system) and DateTime
/// values, and loads a bundled resource stream into a ChartSheetTree.
/// </summary>
internal sealed class OleDateConverter
{
	public OleDateConverter()
	{
	}

	internal static void LoadBundledData()
	{
		System.IO.Stream stream = ResourceLoader3.bmwu(StringTable.xjd(-301282452));
		if (stream == null)
		{
			// A missing resource is reported by throwing, rather than by passing null to the tree.
			throw new System.InvalidOperationException(StringTable.xjd(-301272599));
		}
		new ChartSheetTree().bumx(stream);
	}

	public static System.DateTime FromOADateValue(double value, bool use1904)
	{
		// Serials above 2958466 return DateTime.MaxValue instead of reaching FromOADate.
		if (value > 2958466.0)
		{
			return System.DateTime.MaxValue;
		}
		if (use1904)
		{
			// Adding 1462 days moves a 1904-system serial onto the 1900 base, so serial 0 becomes
			// 1462.
			value += 1462.0;
		}
		if (value < 60.0)
		{
			// Serials below 60 are shifted by one day. Serial 1 becomes OADate 2, which FromOADate
			// maps to 1900-01-01.
			value += 1.0;
		}
		return System.DateTime.FromOADate(value);
	}

	public static bool IsWholeDay(System.DateTime date)
	{
		System.TimeSpan timeSpan = date - WorkbookConstants.Epoch1899Dec30;
		double days = timeSpan.TotalDays;
		return days == (double)(int)days;
	}

	public static double ToSerialDays(System.DateTime date, bool use1904)
	{
		if (use1904)
		{
			System.TimeSpan timeSpan = date - WorkbookConstants.Epoch1904;
			double days = timeSpan.TotalDays;
			if (days < 0.0)
			{
				return -1.0;
			}
			return days;
		}
		System.TimeSpan timeSpan2 = System.DateTime.MaxValue - date;
		if (timeSpan2.TotalDays < 0.0)
		{
			return -1.0;
		}
		// Dates on or after LeapBugCutoff1900 are counted from Epoch1899Dec30, and earlier dates
		// from Epoch1899Dec31. A negative count gives -1.
		timeSpan2 = (((date - WorkbookConstants.LeapBugCutoff1900).TotalDays >= 0.0) ? (date - WorkbookConstants.Epoch1899Dec30) : (date - WorkbookConstants.Epoch1899Dec31));
		double totalDays = timeSpan2.TotalDays;
		if (!(totalDays < 0.0))
		{
			return totalDays;
		}
		return -1.0;
	}
}
