/// <summary>
/// Mutable holder for four integer edges, a label and an enabled flag. The constructor sets the
/// edges through the setters, while label starts null and enabled starts false until they are set.
/// The accessors only read and write fields and do no range checks, so a right edge smaller than
/// the left is stored as given.
/// </summary>
internal class LayoutHandler
{
	private int left;
	private int top;
	private int right;
	private int bottom;
	private string label;
	private bool enabled;

	public LayoutHandler(int left, int top, int right, int bottom)
	{
		SetLeft(left);
		SetTop(top);
		SetRight(right);
		SetBottom(bottom);
	}

	internal int GetLeft()
	{
		return left;
	}

	internal void SetLeft(int val)
	{
		left = val;
	}

	internal int GetTop()
	{
		return top;
	}

	internal void SetTop(int val)
	{
		top = val;
	}

	internal int GetRight()
	{
		return right;
	}

	internal void SetRight(int val)
	{
		right = val;
	}

	internal int GetBottom()
	{
		return bottom;
	}

	internal void SetBottom(int val)
	{
		bottom = val;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string val)
	{
		label = val;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool val)
	{
		enabled = val;
	}
}
