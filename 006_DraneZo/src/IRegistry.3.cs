/// <summary>
/// Registry that creates lists, maps and objects, checks names, maps names to ids and sets a mode.
/// </summary>
internal interface IRegistry : ICollectionBase, IPropertyAccessor
{
    object CreateList<T>();

    object CreateMap<TKey, TValue>();

    int GetIdOf(string name);

    void SetMode(int mode);

    bool IsRegistered(string name);

    object CreateObject();
}
