/// <summary>
/// Form field with a visibility flag, a field type and a read-only value.
/// </summary>
internal interface IFormField
{
	bool IsVisible();

	void SetVisible(bool visible);

	saq GetFieldType();

	void SetFieldType(saq fieldType);

	object GetValue();
}
