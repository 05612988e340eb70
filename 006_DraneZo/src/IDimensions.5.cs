/// <summary>
/// Width and height pair with an integer scaling function and a description.
/// </summary>
internal interface IDimensions : ICounter2
{
	int GetWidth();

	void SetWidth(int width);

	int GetHeight();

	void SetHeight(int height);

	int Scale(int value);

	string Describe(int width, int height);
}
