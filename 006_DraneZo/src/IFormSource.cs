/// <summary>
/// Form contract with field get and set, a string value, host-bound item access, and entries read
/// by index up to a count.
/// </summary>
internal interface IFormSource
{
	FieldCollection GetFields();

	void SetFields(IPathSink fields);

	string GetValue();

	IPoint2 GetItem(IHostProvider host);

	void SetItem(IHostProvider host);

	int GetCount();

	FormEntry GetEntry(int index);
}
