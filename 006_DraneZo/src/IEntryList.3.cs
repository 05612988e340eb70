/// <summary>
/// Holds IFactoryProvider entries, which are returned as a List and added one at a time.
/// </summary>
internal interface IEntryList

{
	System.Collections.Generic.List<IFactoryProvider> GetEntries();

	void AddEntry(IFactoryProvider entry);

}
