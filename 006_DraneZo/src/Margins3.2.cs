/// <summary>
/// Four float edge offsets (left, top, right, bottom) held in a mutable value type; Zero gives all
/// four edges 0.
/// </summary>
internal struct Margins3
{
	public float Left;
	public float Top;
	public float Right;
	public float Bottom;

	public Margins3(float left, float top, float right, float bottom)
	{
		this.Left = left;
		this.Top = top;
		this.Right = right;
		this.Bottom = bottom;
	}

	public static Margins3 Zero()
	{
		return new Margins3(0, 0, 0, 0);
	}
}
