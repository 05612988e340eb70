/// <summary>
/// Extends ytz with int bounds and three int offsets.
/// </summary>
internal interface IRectangleWriter : ytz
{
	void SetBounds(int left, int top, int width, int height);

	void SetOffsets(int x, int y, int z);
}
