/// <summary>
/// Contract for reading and setting rows by index, with a replace flag when setting.
/// </summary>
internal interface IRowMapping
{
	void SetRow(int index, TransformResult row, bool replace);

	TransformResult GetRow(int index);
}
