/// <summary>
/// Appearance setter contract in which most setters take a trailing bool alongside their value.
/// SetFont takes a string, a float and four bools. CreateFont builds an eij from a name, a float
/// size and a System.Drawing.FontStyle.
/// </summary>
internal interface IFontSetter
{
	void SetVisible(bool p0);

	void SetFont(string p0, bool p1, bool p2, float p3, bool p4, bool p5);

	void SetLocked(string p0, bool p1);

	void SetBorder(bool p0, bool p1, float p2, bool p3);

	void SetFlags3(bool p0, bool p1, bool p2);

	void SetFlags2(bool p0, bool p1);

	void SetEnabled(bool p0, bool p1);

	void SetWidth(float p0, bool p1);

	void SetColor(fxz p0, bool p1);

	void SetHidden(bool p0, bool p1);

	void SetReadOnly(bool p0, bool p1);

	void SetOpacity(float p0, bool p1);

	void SetIndex(int p0, bool p1);

	void SetSize(float p0, bool p1);

	eij CreateFont(string p0, float p1, System.Drawing.FontStyle p2);
}
