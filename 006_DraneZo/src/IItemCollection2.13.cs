/// <summary>
/// Generic provider whose GetEnumerator returns a value holder typed over T0.
/// </summary>
internal interface IItemCollection2<T0> : IProvider
{
    IValueHolder2<T0> GetEnumerator();
}
