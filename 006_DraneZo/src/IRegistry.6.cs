/// <summary>
/// Registers an entry under either an integer id or a string name.
/// </summary>
internal interface IRegistry
{
    void Register(int id, RegistryEntry entry);
    void Register(string name, RegistryEntry entry);
}
