/// <summary>
/// Registers a handler under either an integer id or a string name.
/// </summary>
internal interface IHandlerRegistry
{
    void Register(int id, yxd handler);
    void Register(string name, yxd handler);
}
