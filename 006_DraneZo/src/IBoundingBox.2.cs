/// <summary>
/// Exposes a box's left, top, height and width as float values through four separate getters.
/// </summary>
internal interface IBoundingBox
{
	float GetLeft();
	float GetTop();
	float GetHeight();
	float GetWidth();
}
