/// <summary>
/// Registers an element and exposes a string key.
/// </summary>
internal interface IRegistryEntry
{
    void Register(ElementNode2 element);
    string GetKey();
}
