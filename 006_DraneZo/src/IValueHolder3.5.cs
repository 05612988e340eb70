/// <summary>
/// Variable store that exposes a key, a presence check, and generic retrieval returned as an
/// object.
/// </summary>
interface IValueHolder3 : IVariableStore, IValueHolderBase
{
    object GetValue<T>();
    bool HasValue();
    string GetKey();
}
