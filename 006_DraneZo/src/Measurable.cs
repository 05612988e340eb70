/// <summary>
/// Reports width and height as float values.
/// </summary>
internal interface Measurable
{
	float Width();

	float Height();
}
