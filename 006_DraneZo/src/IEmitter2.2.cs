/// <summary>
/// Emits a named node value together with a bool flag.
/// </summary>
internal interface IEmitter2
{
    void Emit(string name, INodeValue value, bool flag);
}
