/// <summary>
/// Holds an integer rectangle as left, top, width and height, with plain getters and setters, and
/// leaves priority, visibility and enabled state to subclasses. No setter validates its input, so a
/// negative width or height is stored as given.
/// </summary>
internal abstract class BoundsBase
{
	private int _left;

	private int _top;

	private int _width;

	private int _height;

	public abstract int GetPriority();

	public abstract bool IsVisible();

	public abstract bool IsEnabled();

	protected BoundsBase()
	{
	}

	public int GetLeft()
	{
		return _left;
	}

	/// <param name="refValue"></param>
	public void SetLeft(int refValue)
	{
		this._left = refValue;
	}

	public int GetTop()
	{
		return _top;
	}

	/// <param name="value"></param>
	public void SetTop(int value)
	{
		this._top = value;
	}

	public int GetWidth()
	{
		return _width;
	}

	/// <param name="changes"></param>
	public void SetWidth(int changes)
	{
		this._width = changes;
	}

	public int GetHeight()
	{
		return _height;
	}

	/// <param name="cache"></param>
	public void SetHeight(int cache)
	{
		this._height = cache;
	}
}
