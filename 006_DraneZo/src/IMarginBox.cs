/// <summary>
/// Four float edges, left, top, right and bottom, read through getters.
/// </summary>
internal interface IMarginBox
{
	float GetLeft();

	float GetTop();

	float GetRight();

	float GetBottom();
}
