/// <summary>
/// Adds, removes, updates and applies owner-text styles, and looks up a style name by index and
/// level.
/// </summary>
internal interface IElementStyles {
	void AddStyle(IOwnerText style);
	void RemoveStyle(IOwnerText style);
	void UpdateStyle(IOwnerText style);
	void ApplyStyle(IOwnerText style);
	string GetStyleName(int index, int level);
}
