/// <summary>
/// Registers and unregisters ExtensionInfo entries, one method for each.
/// </summary>
internal interface IExtensionHandler
{
	void Register(ExtensionInfo extension);

	void Unregister(ExtensionInfo extension);
}
