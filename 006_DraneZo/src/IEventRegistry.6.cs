/// <summary>
/// Registers and unregisters IAttributeWriter instances, one per call.
/// </summary>
internal interface IEventRegistry
{
	void Register(IAttributeWriter writer);

	void Unregister(IAttributeWriter writer);
}
