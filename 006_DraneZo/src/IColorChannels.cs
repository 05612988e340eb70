/// <summary>
/// Mutable color with integer red, green, blue and alpha channels, plus flags and a name.
/// </summary>
internal interface IColorChannels
{
	int GetRed();

	void SetRed(int value);

	int GetGreen();

	void SetGreen(int value);

	int GetBlue();

	void SetBlue(int value);

	int GetAlpha();

	void SetAlpha(int value);

	int GetFlags();

	void SetFlags(int value);

	string GetName();

	void SetName(string value);
}
