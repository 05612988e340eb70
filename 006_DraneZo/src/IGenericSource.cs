/// <summary>
/// This differs from IGenericStore only by Current in place of Size.
/// </summary>
internal interface IGenericSource : IFactoryBase, IValueReader2
{
    object Create<T>();

    bool HasItems();

    object Current();
}
