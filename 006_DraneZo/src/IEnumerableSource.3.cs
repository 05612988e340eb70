/// <summary>
/// Generic contract that exposes a value-holder source for type T.
/// </summary>
internal interface IEnumerableSource<T>
{
    IValueHolder3<T> GetSource();
}
