/// <summary>
/// Takes a width, a height and an auto-size flag, and returns a size as udt.
/// </summary>
internal interface IDimensionSource2
{
	void SetWidth(double value);
	void SetHeight(double value);
	void SetAutoSize(bool value);
	udt GetSize();
}
