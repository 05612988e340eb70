/// <summary>
/// Reports a line count and computes bounds of a start-to-end range inside an x, y, width, height
/// box, using flags and a widths array, with float or int out parameters.
/// </summary>
internal interface ILineMetrics
{
	int GetLineCount();

	void ComputeBounds(int start, int end, int x, int y, int width, int height, int flags, int[] widths, out float left, out float top, out float right, out float bottom);

	void ComputeIntBounds(int start, int end, int x, int y, int width, int height, int flags, int[] widths, out int left, out int top, out int right, out int bottom);
}
