/// <summary>
/// Getter and setter pairs for three boolean flags: visible, editable and locked.
/// </summary>
internal interface IAccessFlags
{
	bool IsVisible();

	void SetVisible(bool visible);

	bool IsEditable();

	void SetEditable(bool editable);

	bool IsLocked();

	void SetLocked(bool locked);
}
