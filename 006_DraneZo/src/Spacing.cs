/// <summary>
/// Holds four spacing values: left, top, right and bottom.
/// </summary>
internal sealed class Spacing
{
	/// <summary>
	/// The left value.
	/// </summary>
	private int left;

	/// <summary>
	/// The top value.
	/// </summary>
	private int top;

	/// <summary>
	/// The right value.
	/// </summary>
	private int right;

	/// <summary>
	/// The bottom value.
	/// </summary>
	private int bottom;

	/// <summary>
	/// Initializes a new instance of the <see cref="Spacing"/> class with the specified values.
	/// </summary>
	/// <param name="left">The left value.</param>
	/// <param name="top">The top value.</param>
	/// <param name="right">The right value.</param>
	/// <param name="bottom">The bottom value.</param>
	public Spacing(int left, int top, int right, int bottom)
	{
		// Values are stored exactly as passed. Nothing checks sign or range, so negative or
		// mismatched sides are kept and returned unchanged by the getters.
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}

	/// <summary>
	/// Returns the left value.
	/// </summary>
	/// <returns>The left value.</returns>
	public int GetLeft()
	{
		return left;
	}

	/// <summary>
	/// Sets the left value.
	/// </summary>
	/// <param name="value">The new left value.</param>
	public void SetLeft(int value)
	{
		// Each setter replaces only its own side, so one edge can be adjusted without rebuilding
		// the instance or touching the other three values.
		left = value;
	}

	/// <summary>
	/// Returns the top value.
	/// </summary>
	/// <returns>The top value.</returns>
	public int GetTop()
	{
		return top;
	}

	/// <summary>
	/// Sets the top value.
	/// </summary>
	/// <param name="value">The new top value.</param>
	public void SetTop(int value)
	{
		top = value;
	}

	/// <summary>
	/// Returns the right value.
	/// </summary>
	/// <returns>The right value.</returns>
	public int GetRight()
	{
		return right;
	}

	/// <summary>
	/// Sets the right value.
	/// </summary>
	/// <param name="value">The new right value.</param>
	public void SetRight(int value)
	{
		right = value;
	}

	/// <summary>
	/// Returns the bottom value.
	/// </summary>
	/// <returns>The bottom value.</returns>
	public int GetBottom()
	{
		return bottom;
	}

	/// <summary>
	/// Sets the bottom value.
	/// </summary>
	/// <param name="value">The new bottom value.</param>
	public void SetBottom(int value)
	{
		bottom = value;
	}
}
