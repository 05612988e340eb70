/// <summary>
/// IValueReader extension that counts entries, registers one by name, type, value and options, gets
/// one by index and lists them, optionally recursively.
/// </summary>
internal interface IPdfPageCollection : IValueReader
{
	int GetCount();
	void Register(string name, string type, string value, IEntryOptions options);
	PageEntry GetEntry(int index);
	IItemSequence<object> GetEntries(bool recursive);
}
