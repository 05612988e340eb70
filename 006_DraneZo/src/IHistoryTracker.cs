/// <summary>
/// Undo and redo over history entries, with access to the current entry and an enable switch.
/// </summary>
internal interface IHistoryTracker
{
	IHistoryEntry GetCurrentEntry();

	void Undo();

	void Redo();

	void SetEnabled(bool enabled);
}
