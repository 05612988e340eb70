/// <summary>
/// Style sheet with named items and three pens. It assigns style values to items and sets pixel
/// buffers, double values, names and matrix ranges for item lists.
/// </summary>
internal interface IStyleSheet
{
	INamedItem GetItems();

	IStyleMap GetPrimaryPen();

	IStyleMap GetSecondaryPen();

	IStyleMap GetTertiaryPen();

	void Assign(INamedItem item, IStyleValue value);

	void Set(IItemList3 items, IPixelBuffer buffer);

	void SetValues(IItemList3 items, double[] values);

	void SetNames(string[] names);

	void SetRanges(IItemList3 items, IMatrixNode[] ranges);
}
