/// <summary>
/// Accepts or rejects an item whose type derives from IBrowserInfo.
/// </summary>
internal interface IValidator2<T> where T : IBrowserInfo
{
    bool Accepts(T item);
}
