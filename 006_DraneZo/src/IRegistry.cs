/// <summary>
/// Counted, indexable registry of named entries with a listener registry fetched through a create
/// flag.
/// </summary>
internal interface IRegistry : IPropertyAccessor
{
	int GetCount();
	void Register(string name, string type, string source, ByteBuffer data);
	ResourceReference5 GetEntry(int index);
	ListenerRegistry<object> GetListeners(bool create);
}
