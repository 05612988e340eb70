/// <summary>
/// Holds chart display settings. The legend and title flags start true, the row count starts at 0,
/// and the three index lists start empty. Each getter returns the stored object, and each setter
/// replaces it.
/// </summary>
internal sealed class ChartOptions
{
	private int rowCount;

	private bool showLegend = true;

	private bool showTitle = true;

	private System.Collections.Generic.List<int> seriesIndexes = new System.Collections.Generic.List<int>();

	private System.Collections.Generic.List<int> categoryIndexes = new System.Collections.Generic.List<int>();

	private System.Collections.Generic.List<int> valueIndexes = new System.Collections.Generic.List<int>();

	public ChartOptions()
	{
	}

	public bool IsShowLegend()
	{
		return showLegend;
	}

	public void SetShowLegend(bool value)
	{
		showLegend = value;
	}

	public bool IsShowTitle()
	{
		return showTitle;
	}

	public void SetShowTitle(bool value)
	{
		showTitle = value;
	}

	public System.Collections.Generic.List<int> GetSeriesIndexes()
	{
		return seriesIndexes;
	}

	/// <summary>
	/// The given list reference is stored as is, so later changes made by the caller show through
	/// the getter. Null is accepted without a check, and the other two list setters behave the same
	/// way.
	/// </summary>
	public void SetSeriesIndexes(System.Collections.Generic.List<int> value)
	{
		seriesIndexes = value;
	}

	public int GetRowCount()
	{
		return rowCount;
	}

	public void SetRowCount(int value)
	{
		rowCount = value;
	}

	public System.Collections.Generic.List<int> GetCategoryIndexes()
	{
		return categoryIndexes;
	}

	public void SetCategoryIndexes(System.Collections.Generic.List<int> value)
	{
		categoryIndexes = value;
	}

	public System.Collections.Generic.List<int> GetValueIndexes()
	{
		return valueIndexes;
	}

	public void SetValueIndexes(System.Collections.Generic.List<int> value)
	{
		valueIndexes = value;
	}
}
