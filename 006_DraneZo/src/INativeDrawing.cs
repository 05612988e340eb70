/// <summary>
/// Native drawing handle that measures count codes from start, at an x,y position with a font, size
/// and style. Measure returns the left, top, right and bottom bounds as either floats or ints.
/// </summary>
internal interface INativeDrawing
{
	int GetHandle();

	void Measure(int font, int size, int style, int x, int y, int start, int count, int[] codes, out float left, out float top, out float right, out float bottom);

	void Measure(int font, int size, int style, int x, int y, int start, int count, int[] codes, out int left, out int top, out int right, out int bottom);
}
