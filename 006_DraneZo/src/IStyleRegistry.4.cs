/// <summary>
/// Registers, unregisters, replaces and refreshes style entries, and formats a start-to-end range
/// as text.
/// </summary>
internal interface IStyleRegistry
{
	void Register(StyleEntry entry);

	void Unregister(StyleEntry entry);

	void Replace(StyleEntry entry);

	void Refresh(StyleEntry entry);

	string FormatRange(int start, int end);
}
