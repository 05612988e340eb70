/// <summary>
/// Looks up names by uint id, optionally per language, looks up ids by name, and reports lengths.
/// </summary>
internal interface INameTable

{
	int GetLength(uint id);

	string GetName(uint id, int language);

	string GetName(uint id);

	uint GetId(string name, int language);

	int GetLength(string name);

	uint GetId(string name);

}
