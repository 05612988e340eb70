/// <summary>
/// Named measurable that can be scaled and reports a size, plus a width and a height over a
/// start-to-end range.
/// </summary>
internal interface IMeasurable
{
	string GetName();

	IMeasurable Scale(float factor);

	float GetSize();

	float GetWidth(int start, int end);

	float GetHeight(int start, int end);
}
