/// <summary>
/// Read-only left, top, right and bottom spacing values as floats.
/// </summary>
internal interface IBoxSpacing
{
	float GetLeft();

	float GetTop();

	float GetRight();

	float GetBottom();
}
