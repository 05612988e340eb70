/// <summary>
/// Carries a shape's outline state in public fields: fill, closure, size, selection and visibility.
/// The constructor takes the hidden flag last even though it is declared first.
/// </summary>
internal sealed class LineStyle8 : AlignmentBase
{
	public bool IsHidden;

	public bool IsFilled;

	public bool IsClosed;

	public float Width;

	public float Height;

	public bool IsSelected;

	public LineStyle8(bool isFilled, bool isClosed, float width, float height, bool isSelected, bool isHidden)
	{
		IsFilled = isFilled;
		IsClosed = isClosed;
		Width = width;
		Height = height;
		IsSelected = isSelected;
		IsHidden = isHidden;
	}
}
