/// <summary>
/// Describes an integer box with settable position, size and left edge, plus a text label; each
/// value has its own getter and setter pair.
/// </summary>
internal interface IBoxGeometry
{
	int GetX();
	void SetX(int value);
	int GetY();
	void SetY(int value);
	int GetWidth();
	void SetWidth(int value);
	int GetHeight();
	void SetHeight(int value);
	int GetLeft();
	void SetLeft(int value);
	string GetLabel();
	void SetLabel(string value);
}
