/// <summary>
/// Holds font and color state plus a settable modified flag.
/// </summary>
internal interface IPageState
{
	FontStateInfo GetFontState();

	ColorStateInfo GetColorState();

	bool IsModified();

	void SetModified(bool value);
}
