/// <summary>
/// String-keyed store of IFontDescriptor3 entries. SetEntry writes one, and entries are read by key
/// alone, by key plus an hhx kind, by name or by a gbt kind. GetDescriptor returns an
/// IDocumentContext instead, and GetHeaders returns a string paired with a list of key-value
/// strings.
/// </summary>
internal interface IResourceStore
{
	IPair<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetHeaders();

	void SetEntry(string key, IFontDescriptor3 font);

	/// <summary>
	/// HasEntry takes the same key and kind as GetEntry, so it can be called first to check the
	/// lookup.
	/// </summary>
	bool HasEntry(string key, hhx kind);

	bool HasKey(string key);

	IFontDescriptor3 GetEntry(string key, hhx kind);

	IFontDescriptor3 GetValue(string key);

	IFontDescriptor3 FindValue(string key);

	IFontDescriptor3 GetNamedItem(string name);

	IFontDescriptor3 GetByKind(gbt kind);

	IDocumentContext GetDescriptor(string key);
}
