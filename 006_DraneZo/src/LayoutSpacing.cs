/// <summary>
/// Holds seven integer spacing settings (margins on four sides plus gutter, padding and spacing)
/// behind plain getters and setters that store any int as given, without validation.
/// </summary>
internal sealed class LayoutSpacing
{
	private int topMargin;

	private int bottomMargin;

	private int leftMargin;

	private int rightMargin;

	private int gutter;

	private int padding;

	private int spacing;

	internal int GetTopMargin()
	{
		return topMargin;
	}

	internal void SetTopMargin(int value)
	{
		topMargin = value;
	}

	internal int GetBottomMargin()
	{
		return bottomMargin;
	}

	internal void SetBottomMargin(int value)
	{
		bottomMargin = value;
	}

	internal int GetLeftMargin()
	{
		return leftMargin;
	}

	internal void SetLeftMargin(int value)
	{
		leftMargin = value;
	}

	internal int GetRightMargin()
	{
		return rightMargin;
	}

	internal void SetRightMargin(int value)
	{
		rightMargin = value;
	}

	internal int GetGutter()
	{
		return gutter;
	}

	internal void SetGutter(int value)
	{
		gutter = value;
	}

	internal int GetPadding()
	{
		return padding;
	}

	internal void SetPadding(int value)
	{
		padding = value;
	}

	internal int GetSpacing()
	{
		return spacing;
	}

	internal void SetSpacing(int value)
	{
		spacing = value;
	}

	/// <summary>
	/// All seven values start at zero, the same as the int defaults.
	/// </summary>
	internal LayoutSpacing()
	{
		SetTopMargin(0);
		SetBottomMargin(0);
		SetLeftMargin(0);
		SetRightMargin(0);
		SetGutter(0);
		SetPadding(0);
		SetSpacing(0);
	}
}
