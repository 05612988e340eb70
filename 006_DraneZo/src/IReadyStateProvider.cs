/// <summary>
/// Settable ScalingBase mode plus a nullable width and height, each with a setter.
/// </summary>
internal interface IReadyStateProvider
{
	ScalingBase Mode();

	void Mode(ScalingBase value);

	float? Width();

	void Width(float? value);

	float? Height();

	void Height(float? value);
}
