/// <summary>
/// Mutable holder of four integer edge values, set together by the constructor and changed one at a
/// time through setters. No range or ordering between the four is enforced.
/// </summary>
internal sealed class Margins7
{
	private int left;

	private int top;

	private int right;

	private int bottom;

	public Margins7(int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}

	public int GetLeft()
	{
		return left;
	}

	public void SetLeft(int value)
	{
		left = value;
	}

	public int GetTop()
	{
		return top;
	}

	public void SetTop(int value)
	{
		top = value;
	}

	public int GetRight()
	{
		return right;
	}

	public void SetRight(int value)
	{
		right = value;
	}

	public int GetBottom()
	{
		return bottom;
	}

	public void SetBottom(int value)
	{
		bottom = value;
	}
}
