/// <summary>
/// Supplies an IIterator over items of type T.
/// </summary>
internal interface IProvider2<T> {
    IIterator<T> GetIterator();
}
