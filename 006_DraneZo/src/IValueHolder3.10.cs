/// <summary>
/// Returns a held value of a reference type and tests whether an object is accepted.
/// </summary>
internal interface IValueHolder3<T> where T : class
{
    T GetValue();

    bool Accepts(T obj);
}
