/// <summary>
/// Sets a color and a float offset at an int index.
/// </summary>
internal interface IGradientStop
{
	void SetStop(int index, System.Drawing.Color color, float offset);
}
