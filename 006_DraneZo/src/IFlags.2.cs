/// <summary>
/// Reports enabled and visible state, plus a float opacity.
/// </summary>
internal interface IFlags
{
	bool IsEnabled();

	bool IsVisible();

	float GetOpacity();
}
