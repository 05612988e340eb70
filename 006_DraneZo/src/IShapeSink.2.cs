/// <summary>
/// Adds, removes, updates and clears hpg shapes, and returns a label for a row and column.
/// </summary>
internal interface IShapeSink
{
	void AddShape(hpg shape);

	void RemoveShape(hpg shape);

	void UpdateShape(hpg shape);

	void ClearShape(hpg shape);

	string GetLabel(int row, int column);
}
