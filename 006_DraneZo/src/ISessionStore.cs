/// <summary>
/// Variable store that counts entries, registers them by name, public ID and system ID, looks them
/// up by index and enumerates them.
/// </summary>
internal interface ISessionStore : IVariableStore
{
	int GetCount();

	void Register(string name, string publicId, string systemId, sdl options);

	ktd Lookup(int index);

	ntl<object> Enumerate(bool includeAll);
}
