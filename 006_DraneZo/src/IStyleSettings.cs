/// <summary>
/// Reports visibility, locked state and opacity as separate queries.
/// </summary>
internal interface IStyleSettings
{
	bool IsVisible();

	bool IsLocked();

	float GetOpacity();
}
