/// <summary>
/// Named, initializable collection of shapes that registers and looks up metadata holders and
/// exposes items by index.
/// </summary>
internal interface IShapeCollection
{
	void Initialize(IInitOptions options);

	string GetName();

	IEntryResult Lookup(IMetadataHolder holder);

	void Register(IMetadataHolder holder);

	int GetCount();

	IItem GetItemAt(int index);
}
