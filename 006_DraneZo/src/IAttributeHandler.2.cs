/// <summary>
/// Receives one callback for each attribute entry that is added, removed or changed.
/// </summary>
internal interface IAttributeHandler
{
	void OnAdded(AttributeEntry entry);

	void OnRemoved(AttributeEntry entry);

	void OnChanged(AttributeEntry entry);
}
